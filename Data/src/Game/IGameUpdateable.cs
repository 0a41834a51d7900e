/*
 * Advances time-based state such as animation, using the current frame's GameTime.
 */
using Microsoft.Xna.Framework;

namespace Data.Game
{
    public interface IGameUpdateable
    {
        void Update(GameTime gameTime);
    }
}
