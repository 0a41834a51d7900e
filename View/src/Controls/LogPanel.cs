/*
 * Draws the game log over a background texture that is fetched once in the constructor. The font
 * is looked up by key on every Draw, and the lines are read live from game.Model.Log, so new
 * entries show up on the next frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using View.Game;

namespace View.Controls {
    public class LogPanel : IGameControl {
        private IGame game;
        private Rectangle rectangle;
        private Texture2D backgroundTexture;

        public LogPanel(IGame game, Rectangle rectangle) {
            this.game = game;
            this.rectangle = rectangle;
            this.backgroundTexture = this.game.RepositoryManager.TextureRepository.GetContent("ui-LogPanel-background");
        }

        public void Draw(GameTime gameTime) {
            SpriteBatch batch = game.SpriteBatch;
            SpriteFont font = game.RepositoryManager.FontRepository.GetContent("default");
            int i = 0;
            int x = 0;
            int y = 0;

            // background
            batch.Draw(backgroundTexture, rectangle, Color.White);

            foreach (var line in game.Model.Log) {
                x = rectangle.X + 20;
                // Rows start 20 px inside the panel and step down 30 px each, so the third entry
                // (i = 2) lands at rectangle.Y + 80.
                y = rectangle.Y + 20 + i * 30;

                batch.DrawString(font, line, new Vector2(x, y), Color.White);

                i++;
            }
        }

        public void Update(GameTime gameTime) {

        }
    }
}
