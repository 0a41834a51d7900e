/*
 * Draws an object at pixel position (x, y), scaled by a cell width in pixels.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Data.Game
{
    public interface IGameDrawable
    {
        void Draw(SpriteBatch spriteBatch, int x, int y, int cellWidth);
    }
}
