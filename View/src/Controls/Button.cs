using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace View.Controls {
    /// <summary>
    /// Image button whose click is delayed: Click shows the pressed texture, and Update raises
    /// OnClick once 0.4 s have passed.
    /// </summary>
    public class Button : IGameControl {
        /// <summary>
        /// Delegate for the Click method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GameEventHandler(object sender, GameEventArgs e);

        /// <summary>
        /// On Click event it is raised when user clicks the button
        /// </summary>
        public event GameEventHandler OnClick;

        /// <summary>
        /// Spritebatch to draw the control
        /// </summary>
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Area that this button owns
        /// </summary>
        public Rectangle Rectangle { get; }

        /// <summary>
        /// Is button pressed
        /// </summary>
        private bool isPressed;

        /// <summary>
        /// Time when button was pressed
        /// </summary>
        private TimeSpan timePressed;

        // texture for normal button
        private Texture2D textureNormal;

        // texture for pressed button
        private Texture2D texturePressed;


        public Button(SpriteBatch spriteBatch, Rectangle rectangle, Texture2D textureNormal, Texture2D texturePressed) {
            this.spriteBatch = spriteBatch;
            this.Rectangle = rectangle;
            this.textureNormal = textureNormal;
            this.texturePressed = texturePressed;
        }

        public void Draw(GameTime gameTime) {
            Texture2D texture = isPressed ? texturePressed : textureNormal;
            spriteBatch.Draw(texture, this.Rectangle, Color.White);
        }

        public void Update(GameTime gameTime) {
            if (isPressed) {
                // Waits at least 0.4 s of game time so the pressed image is visible before the
                // action runs.
                if ((gameTime.TotalGameTime - timePressed).TotalSeconds > 0.4) {
                    isPressed = false;
                    // Cleared before invoking so that a handler which swaps screens cannot cause a
                    // second firing; OnClick must have a subscriber, or Invoke throws.
                    OnClick.Invoke(this, new GameEventArgs(gameTime));
                }
            }
        }

        public void Click(GameTime gameTime ) {
    		// Another Click while pressed restarts the 0.4 s delay.
    		timePressed = gameTime.TotalGameTime;
            isPressed = true;
        }
    }
}
