/*
 * Draws one layer per pass number; Cell draws ground on pass 1 and overlays on pass 2.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Data.Game
{
    public interface IGameMultiPassDrawable
    {
        void Draw(int pass, SpriteBatch spriteBatch, int x, int y, int cellWidth);
    }
}
