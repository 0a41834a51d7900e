using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Logic.Content.Logical {
    /// <summary>
    /// Texts read from a CSV of Index,Name,Text rows; the text itself is the key of the content
    /// dictionary.
    /// </summary>
    public class TextRepository : IContentRepository<string>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<string, Tuple<int, string>> content;
        
        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, string> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, string> contentByIndex;

        public TextRepository(string filename)
        {
            content = new Dictionary<string, Tuple<int, string>>();
            contentByName = new Dictionary<string, string>();
            contentByIndex = new Dictionary<int, string>();
            Load(filename);
        }

        /// <summary>
        /// Gets a content of type T that match's the index req.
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
        public string GetContent(int index)
        {
            string text = null;

            if (contentByIndex.ContainsKey(index))
            {
                text = contentByIndex[index];
            }

            return text;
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
        public string GetContent(string name)
        {
            string text = null;

            if (contentByName.ContainsKey(name))
            {
                text = contentByName[name];
            }

            return text;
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
        public IEnumerable<KeyValuePair<string, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            // Matches by substring of the CSV name, case-sensitive.
            return content.Where((c) => c.Value.Item2.Contains(nameFilter));
        }

        private void Load(string filename)
        {
            StreamReader reader = null;
            string line = null;
            string[] sLine = null;

            reader = new StreamReader(TitleContainer.OpenStream(filename));

            while ((line = reader.ReadLine()) != null)
            {
                sLine = line.Split(',');
                // A line starting with "Index" is the header; every other line needs three fields.
                if (!(sLine[0].Equals("Index")))
                {
                    int index = Convert.ToInt32(sLine[0]);
                    string name = sLine[1];
                    // Text is cut at the first comma, since lines are split on every comma.
                    string text = sLine[2];
                    text = text.Replace("\\n", "\n");

                    // Two entries with identical text throw here, as do duplicate names or
                    // indexes.
                    content.Add(text, new Tuple<int, string>(index, name));
                    contentByName.Add(name, text);
                    contentByIndex.Add(index, text);
                }
            }
            reader.Close();
        }
    }
}
