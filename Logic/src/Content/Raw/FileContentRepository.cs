using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Logic.Content.Raw
{
    /// <summary>
    /// A dictionary that uses raw xna content (type T) loaded from a csv file.
    /// </summary>
    public class FileContentRepository<T> : IContentRepository<T>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<T, Tuple<int, string>> content;
        
        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, T> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, T> contentByIndex;

        /// <summary>
        /// Loads raw content listed in a CSV of Path,Name,Index rows and indexes it three ways.
        /// </summary>
        private ContentManager contentManager;

        /// <summary>
        /// Creates a new FileContentRepository and loads the content listed in the
        /// given csv file through XNA's ContentManager.
        /// </summary>
        /// <param name="contentManager">The content manager used to load the content.</param>
        /// <param name="filename">The csv file listing the content.</param>
        /// <remarks>
        /// Pre: contentManager != null
        /// 
        /// Post: FileContentRepository is created.
        /// </remarks>
        public FileContentRepository(ContentManager contentManager, string filename)
        {
            this.contentManager = contentManager;
            content = new Dictionary<T, Tuple<int, string>>();
            contentByName = new Dictionary<string, T>();
            contentByIndex = new Dictionary<int, T>();
            Load(filename);
        }

        /// <summary>
        /// Gets a content of type T that match's the name req.
        /// 
        /// Will return null if there were no matching content in the repository.
        /// </summary>
        /// <param name="index">The index of the content desired.</param>
        /// <returns>The content specified if in the repository. null if not.</returns>
        /// <remarks>
        /// Pre: true
        /// 
        /// Post: Returns the content in the repository. If content not found return null.
        /// </remarks>
        public T GetContent(int index)
        {
            // For a value type T a missing index returns that type's default rather than null.
            T contentItem = default(T);

            if (contentByIndex.ContainsKey(index))
            {
                contentItem = contentByIndex[index];
            }

            return contentItem;
        }

        /// <summary>
        /// Gets a content of type T that match's the name req.
        /// 
        /// Will return null if there were no matching content in the repository.
        /// </summary>
        /// <param name="name">The name of the content desired.</param>
        /// <returns>The content specified if in the repository. null if not.</returns>
        /// <remarks>
        /// Pre: true
        /// 
        /// Post: Returns the content in the repository. If content not found return null.
        /// </remarks>
        public T GetContent(string name)
        {
            T contentItem = default(T);

            if (contentByName.ContainsKey(name))
            {
                contentItem = contentByName[name];
            }

            return contentItem;
        }

        /// <summary>
        /// A filter for retreiving a list of content.
        /// </summary>
        /// <param name="nameFilter">
        /// The string contained within the content name. 
        /// The name of content may not coincide with the content's
        /// name property.
        /// </param>
        /// <returns>
        /// Returns an enumerable that contain's
        /// a key value pair of content T and a tuple describing 
        /// </returns>
        public IEnumerable<KeyValuePair<T, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            // Matches by substring of the CSV name, case-sensitive; for example "charset" matches
            // "charset-player".
            return content.Where((c) => c.Value.Item2.Contains(nameFilter));
        }

        /// <summary>
        /// Loads the csv file into the new dictionary.
        /// </summary>
        /// <param name="filename">The filename of the assets being loaded.</param>
        /// <remarks>
        /// Pre: File exits in project.
        /// 
        /// Post: Content of type T is added to this dictionary structure.
        /// </remarks>
        private void Load(string filename)
        {
            StreamReader reader = null;
            string line = null;
            string[] sLine = null;

            reader = new StreamReader(TitleContainer.OpenStream(filename));

            try
            {
                // A line whose first field is "Path" is treated as the header and skipped; any
                // other line needs at least three fields.
                while ((line = reader.ReadLine()) != null)
                {
                    sLine = line.Split(',');
                    if (!(sLine[0].Equals("Path")))
                    {
                        // The third field must be an integer, otherwise Convert throws and loading
                        // stops.
                        LoadContent(sLine[0], sLine[1], Convert.ToInt32(sLine[2]));
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }

        private void LoadContent(string path, string name, int index)
        {
            T c = default(T);
            // Loading the same asset path twice may give the same object, and adding that object
            // again to content throws.
            c = contentManager.Load<T>(path);
            // Duplicate names or indexes throw, so each must be unique within the file.
            content.Add(c, new Tuple<int, string>(index, name));
            contentByName.Add(name, c);
            contentByIndex.Add(index, c);
        }
    }
}
