/*
 * Builds every content repository the game reads from, each tied to a named index file, a name
 * prefix or the content manager. The order of construction matters because some repositories are
 * handed others: textures feed cells and character sets, and character sets feed enemies. Each
 * property is assigned once here and can't be replaced later, so the repositories are shared for
 * the manager's lifetime.
 */
using Microsoft.Xna.Framework.Graphics;
using Logic.Content.Raw;
using Logic.Content;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Data.Characters;
using Data.World;
using Logic.Content.Logical;

namespace MobileDungeonCrawler
{
	/* 
	* Default Repository Manager Class
	*/
	public class DefaultRepositoryManager : IRepositoryManager
	{
        /*
        * FontRepository Field
        */
        public IContentRepository<SpriteFont> FontRepository { get; }

        /*
        * SongRepository Field
        */
        public IContentRepository<Song> SongRepository { get; }

        /*
        * TextureRepository Field
        */
        public IContentRepository<Texture2D> TextureRepository { get; }
        
        /*
        * SoundRepository Field
        */
        public IContentRepository<SoundEffect> SoundRepository { get; }

        /*
        * CharacterSetRepository Field
        */
        public IContentRepository<CharacterSet> CharacterSetRepository { get; }
        
        /*
        * CellRepository Field
        */
        public IContentRepository<Cell> CellRepository { get; }
        
        /*
        * EnemyRepository Field
        */
        public IContentRepository<Enemy> EnemyRepository { get; }
        
        /*
        * TextRepository Field
        */
        public IContentRepository<string> TextRepository { get; }
        
        /*
        * ExplorationEventRepository Field
        */
        public IContentRepository<ExplorationEvent> ExplorationEventRepository { get; }

        /*
        * DefaultRepositoryManager Constructor
        * @param contentManager Content Manager
        */
        public  DefaultRepositoryManager(ContentManager contentManager)
        {
            // Textures are built first because the cell and character set repositories below are
            // handed this property. If they were built earlier, they would receive null.
            TextureRepository = new FileContentRepository<Texture2D>(contentManager, "textures.csv");
            FontRepository = new FileContentRepository<SpriteFont>(contentManager, "fonts.csv");
            SongRepository = new FileContentRepository<Song>(contentManager, "songs.csv");
            SoundRepository = new FileContentRepository<SoundEffect>(contentManager, "sounds.csv");            
            // Unlike the media repositories above, this one gets no content manager, only its file
            // name.
            TextRepository = new TextRepository("text.csv");
            // Cells resolve their images through the texture repository, so this line must stay
            // after the texture repository is built.
            CellRepository = new CellRepository(TextureRepository, "cells.csv");
            // Takes a name prefix rather than a file name; the character sets are cut from the
            // textures whose names hold "charset".
            CharacterSetRepository = new CharacterSetRepository(TextureRepository, "charset-");
            // This repository depends on no other repository, so its place in the order is free.
            ExplorationEventRepository = new ExplorationEventRepository("explorationEvents.csv");
            // Enemies are built last because they draw on the character set repository. Moving
            // this line above the character set line would pass null.
            EnemyRepository = new EnemyRepository(CharacterSetRepository, "enemy.csv");
        }
    }
}
