/*
 * Gathers one content repository per kind of content the logic uses, from raw assets (fonts,
 * songs, textures, sounds) to game data (character sets, cells, enemies, text, exploration
 * events). Callers such as the factories and the save loader then look content up by name or index
 * through this single object.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

using Data.Characters;
using Data.World;

namespace Logic.Content
{
    /// <summary>
    /// An interface for a repository manager.
    /// </summary>
    public interface IRepositoryManager
    {
        IContentRepository<SpriteFont> FontRepository { get; }
        IContentRepository<Song> SongRepository { get; }
        IContentRepository<Texture2D> TextureRepository { get; }
        IContentRepository<SoundEffect> SoundRepository { get; }
        IContentRepository<CharacterSet> CharacterSetRepository { get; }
        IContentRepository<Cell> CellRepository { get; }
        IContentRepository<Enemy> EnemyRepository { get; }
        IContentRepository<string> TextRepository { get; }
        IContentRepository<ExplorationEvent> ExplorationEventRepository { get; }
    }
}
