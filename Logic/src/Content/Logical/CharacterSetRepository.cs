using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Data.Characters;
using Data.World;

namespace Logic.Content.Logical
{
    /// <summary>
    /// Builds one character set for each texture whose name contains "charset"; the constructor's
    /// nameFilter is not used as the filter.
    /// </summary>
    public class CharacterSetRepository : IContentRepository<CharacterSet>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<CharacterSet, Tuple<int, string>> content;
        
        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, CharacterSet> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, CharacterSet> contentByIndex;

        public CharacterSetRepository(IContentRepository<Texture2D> textureRepository, string nameFilter)
        {
            content = new Dictionary<CharacterSet, Tuple<int, string>>();
            contentByIndex = new Dictionary<int, CharacterSet>();
            contentByName = new Dictionary<string, CharacterSet>();
            Load(textureRepository, nameFilter);
        }

        private void Load(IContentRepository<Texture2D> textureRepository, string nameFilter)
        {
            // Uses the texture's own index and name, so a character set is looked up by the same
            // keys as its texture.
            IEnumerable<KeyValuePair<Texture2D, Tuple<int, string>>> iTextures = textureRepository.GetContentEnumerable("charset");
            CharacterSet characterSet = null;
            foreach (KeyValuePair<Texture2D, Tuple<int, string>> pair in iTextures)
            {
                characterSet = new CharacterSet(pair.Key);
                content.Add(characterSet, pair.Value);
                contentByIndex.Add(pair.Value.Item1, characterSet);
                contentByName.Add(pair.Value.Item2, characterSet);
            }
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
        public CharacterSet GetContent(int index)
        {
            CharacterSet characterSet = null;

            if (contentByIndex.ContainsKey(index))
            {
                characterSet = contentByIndex[index];
            }

            return characterSet;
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
        public CharacterSet GetContent(string name)
        {
            CharacterSet characterSet = null;

            if (contentByName.ContainsKey(name))
            {
                characterSet = contentByName[name];
            }

            return characterSet;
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
        public IEnumerable<KeyValuePair<CharacterSet, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            return content.Where((c) => c.Value.Item2.Contains(nameFilter));
        }
    }
}
