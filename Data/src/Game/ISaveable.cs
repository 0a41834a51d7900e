/*
 * Writes the object as XML-like text; implementations nest their children's Save output inside
 * their own.
 */
using System.IO;

namespace Data.Game
{
    public interface ISaveable
    {
        void Save(StreamWriter writer);
    }
}
