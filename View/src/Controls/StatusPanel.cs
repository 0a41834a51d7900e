/*
 * Draws the player's statistics and the current turn over a background texture that is fetched
 * once in the constructor. Every Draw reads the values straight from game.Model, so the panel
 * keeps no state of its own to refresh and Update is empty. Model and Model.Player must be set
 * before the first frame, because Draw dereferences both without checks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using View.Game;

namespace View.Controls {
    public class StatusPanel : IGameControl {
        private IGame game;
        private Rectangle rectangle;
        private Texture2D backgroundTexture;

        public StatusPanel(IGame game, Rectangle rectangle) {
            this.game = game;
            this.rectangle = rectangle;
            this.backgroundTexture = this.game.RepositoryManager.TextureRepository.GetContent("ui-StatusPanel-background");
        }

        public void Draw(GameTime gameTime) {
            SpriteFont font = game.RepositoryManager.FontRepository.GetContent("default");
            SpriteBatch batch = game.SpriteBatch;
            string text = "";
            int x = 0;
            int y = 0;

            // background
            batch.Draw(backgroundTexture, rectangle, Color.White);

            // health
            text = $"HP: {game.Model.Player.CharacterStatistics.Health}/{game.Model.Player.CharacterStatistics.MaxHealth}";
            // All four text rows share a 24 px left inset and start 24, 64, 104 and 144 px below
            // the panel top, 40 px apart.
            x = rectangle.X + 24;
            y = rectangle.Y + 24;
            batch.DrawString(font, text, new Vector2(x, y), Color.White);

            // attack/defence
            text = $"A/D/S: {game.Model.Player.CharacterStatistics.Attack}-{game.Model.Player.CharacterStatistics.Defence}-{game.Model.Player.CharacterStatistics.Speed}";
            x = rectangle.X + 24;
            y = rectangle.Y + 64;
            batch.DrawString(font, text, new Vector2(x, y), Color.White);

            // exp
            text = $"Exp: {game.Model.Player.CharacterStatistics.Experience}/{game.Model.Player.CharacterStatistics.ExperienceToNextLevel}";
            x = rectangle.X + 24;
            y = rectangle.Y + 104;
            batch.DrawString(font, text, new Vector2(x, y), Color.White);

            // turn
            text = "Turn: " + game.Model.Turn;
            // Concatenating Turn onto a string converts it with ToString.
            x = rectangle.X + 24;
            y = rectangle.Y + 144;
            batch.DrawString(font, text, new Vector2(x, y), Color.White);
        }

        public void Update(GameTime gameTime) {
            
        }

    }
}
