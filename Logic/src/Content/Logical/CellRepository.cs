using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Data.Characters;
using Data.World;

namespace Logic.Content.Logical
{
    /// <summary>
    /// Cell templates read from a CSV of Index,Name,Texture,IsPassable,IsVictory rows; callers copy
    /// them before placing.
    /// </summary>
    public class CellRepository : IContentRepository<Cell>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<Cell, Tuple<int, string>> content;

        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, Cell> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, Cell> contentByIndex;

        public CellRepository(IContentRepository<Texture2D> textureRepository, string filename)
        {
            content = new Dictionary<Cell, Tuple<int, string>>();
            contentByName = new Dictionary<string, Cell>();
            contentByIndex = new Dictionary<int, Cell>();
            Load(textureRepository, filename);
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
        public Cell GetContent(int index)
        {
            Cell cell = null;

            if (contentByIndex.ContainsKey(index))
            {
                cell = contentByIndex[index];
            }

            return cell;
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
        public Cell GetContent(string name)
        {
            Cell cell = null;

            if (contentByName.ContainsKey(name))
            {
                cell = contentByName[name];
            }

            return cell;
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
        public IEnumerable<KeyValuePair<Cell, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            return content.Where((c) => c.Value.Item2.Contains(nameFilter));
        }

        private void Load(IContentRepository<Texture2D> textureRepository, string filename)
        {
            Cell content = null;
            StreamReader reader = null;
            string line = null;
            string[] sLine = null;

            reader = new StreamReader(TitleContainer.OpenStream(filename));

            while ((line = reader.ReadLine()) != null)
            {
                sLine = line.Split(',');
                // A line starting with "Index" is the header; every other line needs five fields.
                if (!(sLine[0].Equals("Index")))
                {
                    int index = Convert.ToInt32(sLine[0]);
                    string name = sLine[1];
                    string textureName = sLine[2];
                    // Passable and victory flags must parse as True or False in any case.
                    bool isPassable = Convert.ToBoolean(sLine[3]);
                    bool isVictory = Convert.ToBoolean(sLine[4]);

                    // An unknown texture name leaves Texture null without an error.
                    content = new Cell()
                    {
                        ID = index,
                        IsPassable = isPassable,
                        IsVictory = isVictory,
                        Texture = textureRepository.GetContent(textureName),
                        SelectTexture = textureRepository.GetContent("textures-selectedCell"),
                        OutlineTexture = textureRepository.GetContent("textures-outline-cell")
                    };
                    // Index and name must each be unique in the file or Add throws.
                    this.content.Add(content, new Tuple<int, string>(index, name));
                    contentByName.Add(name, content);
                    contentByIndex.Add(index, content);
                }
            }
            reader.Close();
        }
    }
}
