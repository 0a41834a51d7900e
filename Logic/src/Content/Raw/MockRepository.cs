using System;
using System.Collections.Generic;
using System.Linq;



using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Logic.Content.Raw
{
    /// <summary>
    /// A Mock Repository to be used in testing, should only be called from the MockRepositoryManager.
    /// This repository will return a default instance of the content requested. This should be
    /// used with caution as the returned content may not have its properties set accordingly.
    /// </summary>
    /// <typeparam name="T">The content type to be loaded into repository.</typeparam>
    public class MockRepository<T> : IContentRepository<T>
    {
        public T GetContent(int index)
        {
            T content = default(T);
            try
            {
                // Types without a public parameterless constructor fall back to default, which is
                // null for reference types.
                content = (T)Activator.CreateInstance(typeof(T));
            }catch(Exception){
                content = default(T);
            }
            return content;
        }

        public T GetContent(string name)
        {
            T content = default(T);
            try
            {
                content = (T) Activator.CreateInstance(typeof(T));
            }catch(Exception){
                content = default(T);
            }
            return content;
        }

        public IEnumerable<KeyValuePair<T, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            // Always empty, so anything built from filtering, such as character sets, is empty
            // under the mock.
            return Enumerable.Empty<KeyValuePair<T, Tuple<int, string>>>();
        }
    }
}
