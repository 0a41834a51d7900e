/*
 * The per-frame contract shared by buttons, labels and panels: Update advances state and Draw
 * renders.
 */
using Microsoft.Xna.Framework;

namespace View.Controls {
    public interface IGameControl {
        void Draw(GameTime gameTime);
        void Update(GameTime gameTime);
    }
}
