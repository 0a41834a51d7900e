using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

using Logic.Content.Raw;

using Data.Characters;
using Data.World;

namespace Logic.Content
{
    /// <summary>
    /// A Mock Repository Manager used for testing repository and wide variety of feature 
    /// in all of the logic namespace.
    /// </summary>
    public class MockRepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Every repository returns a fresh default instance rather than real content, so tests
        /// need no content files.
        /// </summary>
        public IContentRepository<SpriteFont> FontRepository { get; }
        public IContentRepository<Song> SongRepository { get; }
        public IContentRepository<Texture2D> TextureRepository { get; }
        public IContentRepository<SoundEffect> SoundRepository { get; }
        public IContentRepository<CharacterSet> CharacterSetRepository { get; }
        public IContentRepository<Cell> CellRepository { get; }
        public IContentRepository<Enemy> EnemyRepository { get; }
        public IContentRepository<string> TextRepository { get; }
        public IContentRepository<ExplorationEvent> ExplorationEventRepository { get; }

        /// <summary>
        /// Creates A Mock Repository that can be used for testing in the Logic.Tests.
        /// </summary>
        public MockRepositoryManager()
        {
            TextureRepository = new MockRepository<Texture2D>();
            FontRepository = new MockRepository<SpriteFont>();
            SongRepository = new MockRepository<Song>();
            SoundRepository = new MockRepository<SoundEffect>();
            TextRepository = new MockRepository<string>();

            //Logical Repositories
            CellRepository = new MockRepository<Cell>();
            CharacterSetRepository = new MockRepository<CharacterSet>();
            ExplorationEventRepository = new MockRepository<ExplorationEvent>();
            EnemyRepository = new MockRepository<Enemy>();
        }
    }
}
