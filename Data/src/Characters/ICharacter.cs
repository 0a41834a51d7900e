/*
 * The shared contract for Player and Enemy: each is drawable, updatable and saveable, sits in a
 * Cell, and has statistics and an animation frame.
 */
using Data.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Data.World;

namespace Data.Characters
{
    public interface ICharacter : IGameDrawable, IGameUpdateable, ISaveable
    {
        Cell CurrentCell { get; set; }
        CharacterStatistics CharacterStatistics { get; }

        Position ActivePosition { get; set; }
    }
}
