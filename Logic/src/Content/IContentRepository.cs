using System;

using System.Collections.Generic;

namespace Logic.Content
{
    /// <summary>
    /// An interface for a dictionary context containing content of type T.
    /// </summary>
    public interface IContentRepository<T>
    {
        /// <summary>
        /// Lookups return the type's default, null for reference types, when nothing matches.
        /// </summary>
        T GetContent(int index);
        T GetContent(string name);
        /// <summary>
        /// Pairs each item with its index and name; what nameFilter means depends on the
        /// implementation.
        /// </summary>
        IEnumerable<KeyValuePair<T, Tuple<int, string>>> GetContentEnumerable(string nameFilter);
    }
}
