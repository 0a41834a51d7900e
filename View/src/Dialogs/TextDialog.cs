/*
 * Modal dialog that shows one string above a button that returns to the game. Layout and input
 * follow the mini-map dialog: a 480x640 panel centred on the virtual resolution, and a close
 * button whose OnClick fires from inside Update 0.4 s after Click. The handler then asks the
 * owning screen to close the dialog.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using View.Controls;
using View.Game;
using View.Screens;

namespace View.Dialogs {
    public class TextDialog : IDialog {
        private string text;
        private IGame game;
        private IScreen screen;
        private Texture2D fadeTexture;
        private Texture2D backgroundTexture;
        private Button closeButton;
        private int dialogX;
        private int dialogY;

        private const int dialogWidth = 480;
        private const int dialogHeight = 640;

        public TextDialog(IGame game, IScreen screen, string text) {
            this.text = text;
            this.game = game;
            this.screen = screen;

            // textures

            backgroundTexture = this.game.RepositoryManager.TextureRepository.GetContent("ui-dialog-background");
            fadeTexture = this.game.RepositoryManager.TextureRepository.GetContent("ui-dialog-fade");

            InitializeUI();
        }

        public void InitializeUI() {
            var repo = game.RepositoryManager.TextureRepository;
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;

            // dialog background
            dialogX = (game.Resolution.Width - dialogWidth) / 2;
            // For example, a 480x800 virtual resolution gives dialogX 0 and dialogY 80.
            dialogY = (game.Resolution.Height - dialogHeight) / 2;

            // close button
            h = 64;
            w = 220;
            x = dialogX + (dialogWidth - w) / 2;
            // The button's top edge sits 128 px above the panel bottom (dialogY + 512), and it is
            // centred at dialogX + 130.
            y = dialogY + dialogHeight - h * 2;
            closeButton = new Button(game.SpriteBatch, new Rectangle(x, y, w, h),
                repo.GetContent("ui-button-BackToGame"), repo.GetContent("ui-button-BackToGame-Pressed"));
            closeButton.OnClick += new Button.GameEventHandler(CloseButton_OnClick);
        }

        private void CloseButton_OnClick(object sender, GameEventArgs e) {
            screen.CloseDialog();
        }

        public void Draw(GameTime gameTime) {
            SpriteBatch batch = game.SpriteBatch;
            SpriteFont font = game.RepositoryManager.FontRepository.GetContent("default");
            int x = 0;
            int y = 0;

            // fade background
            batch.Draw(fadeTexture, new Rectangle(0, 0, game.Resolution.Width, game.Resolution.Height), Color.White);

            // dialog background
            batch.Draw(backgroundTexture, new Rectangle(dialogX, dialogY, dialogWidth, dialogHeight), Color.White);

            // text
            x = dialogX + 40;
            // Text starts 40 px in and 50 px down from the panel corner. DrawString does not wrap,
            // so any line breaks must already be in the string.
            y = dialogY + 50;

            batch.DrawString(font, text, new Vector2(x, y), Color.White);

            // UI
            closeButton.Draw(gameTime);
        }

        public void Update(GameTime gameTime) {
            IResolution res = game.Resolution;
            TouchCollection touches = TouchPanel.GetState();
            // A default TouchLocation has the Invalid state, which skips the touch branch when the
            // screen is not touched.
            TouchLocation touch = new TouchLocation();
            Point pos;
            
            if (touches.Count > 0) {
                touch = touches[0];
            }

            // The button is advanced before the input gate, so a pending click completes even
            // while input is blocked.
            closeButton.Update(gameTime);
            
            if (game.CanProcessInput(gameTime, touch)) {
                // In the same frame, the back button takes priority over touch.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) {
                    closeButton.Click(gameTime);
                    return;
                }

                if (touch.State != TouchLocationState.Invalid) {
                    // The touch point is made relative to the viewport, then mapped through the
                    // inverse matrix into the space where the button rectangle is laid out.
                    pos = Vector2.Transform(new Vector2(touch.Position.X - res.Viewport.X, touch.Position.Y - res.Viewport.Y), res.GetInvertMatrix()).ToPoint();

                    if (closeButton.Rectangle.Contains(pos)) {
                        closeButton.Click(gameTime);
                    }
                }
            }
        }

    }
}
