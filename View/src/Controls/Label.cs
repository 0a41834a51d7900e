/*
 * Static image control: Draw stretches its texture over the fixed rectangle with a white tint, so
 * the colours stay unchanged, and Update does nothing. The caller must have already begun the
 * sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace View.Controls {
    public class Label : IGameControl {
        private Rectangle rectangle;
        private SpriteBatch spriteBatch;
        private Texture2D texture;

        public Label(SpriteBatch spriteBatch, Rectangle rectangle, Texture2D texture) {
            this.spriteBatch = spriteBatch;
            this.rectangle = rectangle;
            this.texture = texture;
        }

        public void Draw(GameTime gameTime) {
            spriteBatch.Draw(texture, rectangle, Color.White);
        }

        public void SetDrawOffset(int xShift, int yShift) {

        }

        public void Update(GameTime gameTime) {

        }
    }
}
