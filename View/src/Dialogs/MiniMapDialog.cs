/*
 * Modal dialog that shows a square of tiles around the player and a button that returns to the
 * game. The constructor loads the textures, creates two 1x1 solid-colour textures and calls
 * InitializeUI, which centres the 480x640 panel on the virtual resolution and places the close
 * button. Each Update advances the button and feeds it back-button or touch input. The button
 * raises OnClick 0.4 s after Click, and the handler asks the owning screen to close the dialog.
 * Draw must run between the caller's SpriteBatch Begin and End calls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Data.World;
using View.Controls;
using View.Game;
using View.Screens;

namespace View.Dialogs {
    public class MiniMapDialog : IDialog {
        private IGame game;
        private IScreen screen;
        private Texture2D fadeTexture;
        private Texture2D backgroundTexture;
        private Texture2D mapTexture;
        private Texture2D playerTexture;
        private Button closeButton;
        private int dialogX;
        private int dialogY;

        private const int dialogWidth = 480;
        private const int dialogHeight = 640;

        public MiniMapDialog(IGame game, IScreen screen) {
            this.game = game;
            this.screen = screen;

            // textures
            backgroundTexture = this.game.RepositoryManager.TextureRepository.GetContent("ui-dialog-background");

            // Draw stretches this 1x1 texture to fill any rectangle, which gives the black map
            // square; the red one below marks the player.
            mapTexture = new Texture2D(this.game.SpriteBatch.GraphicsDevice, 1, 1);
            mapTexture.SetData(new Color[] { Color.Black });

            playerTexture = new Texture2D(this.game.SpriteBatch.GraphicsDevice, 1, 1);
            playerTexture.SetData(new Color[] { Color.Red });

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
            dialogY = (game.Resolution.Height - dialogHeight) / 2;

            // close button
            h = 64;
            w = 220;
            // The 220 px button is centred at dialogX + 130, and its top sits at dialogY + 512,
            // which leaves 64 px of panel below it.
            x = dialogX + (dialogWidth - w) / 2;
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

            // fade background
            batch.Draw(fadeTexture, new Rectangle(0, 0, game.Resolution.Width, game.Resolution.Height), Color.White);

            // dialog background
            batch.Draw(backgroundTexture, new Rectangle(dialogX, dialogY, dialogWidth, dialogHeight), Color.White);

            // map
            int x = 0;
            int y = 0;
            int h = 0;
            int w = 0;
            // 12 tiles each way gives 25 columns; at 16 px the black square is 400 px.
            int range = 12;
            const int cellSize = 16;
            Tile tile = game.Model.Player.CurrentCell.Tile;
            Tile drawTile = null;
            int drawX = 0;
            int drawY = 0;

            // Twenty-five cells of 16 px give a 400 px square, centred at dialogX + 40 and placed
            // 64 px below the panel top.
            h = (range * 2 + 1) * cellSize;
            w = h;
            x = dialogX + (dialogWidth - w) / 2;
            y = dialogY + 64;

            batch.Draw(mapTexture, new Rectangle(x, y, w, h), Color.White);

            for (int i = -range; i <= range; i++) {
                for (int j = -range; j <= range; j++) {
                    // Rows follow i and columns follow j. Where GetTile returns null the position
                    // is skipped and the black square shows through.
                    drawTile = game.Model.GetTile(tile.X + j, tile.Y + i);
                    if (drawTile != null) {
                        // The player's tile sits in the middle of the square.
                        drawX = x + (w - cellSize) / 2 + j * cellSize;
                        // Each tile is drawn with the texture of its cell at [2][2]. The player's
                        // tile (i = j = 0) is then drawn over in red.
                        drawY = y + (h - cellSize) / 2 + i * cellSize;

                        // draw tiles
                        batch.Draw(drawTile.Cells[2][2].Texture, new Rectangle(drawX, drawY, cellSize, cellSize), Color.White);

                        // draw player
                        if (j == 0 && i == 0) {
                            // draw player
                            batch.Draw(playerTexture, new Rectangle(drawX, drawY, cellSize, cellSize), Color.White);
                        }
                    }
                }
            }

            // UI
            closeButton.Draw(gameTime);
        }

        public void Update(GameTime gameTime) {
            IResolution res = game.Resolution;
            TouchCollection touches = TouchPanel.GetState();
            // A default TouchLocation has the Invalid state, so when nothing is touched the touch
            // branch below is skipped.
            TouchLocation touch = new TouchLocation();
            Point pos;

            if (touches.Count > 0) {
                touch = touches[0];
            }

            // This runs before the input check, so a pending click still raises OnClick and closes
            // the dialog even while CanProcessInput returns false.
            closeButton.Update(gameTime);
            
            if (game.CanProcessInput(gameTime, touch)) {
                // The back button clicks the close button and returns, so any touch in the same
                // frame is ignored.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) {
                    closeButton.Click(gameTime);
                    return;
                }

                if (touch.State != TouchLocationState.Invalid) {
                    // Makes the first touch relative to the viewport, then maps it through the
                    // inverse matrix so it can be tested against the button rectangle, which is
                    // laid out in Resolution.Width and Height units.
                    pos = Vector2.Transform(new Vector2(touch.Position.X - res.Viewport.X, touch.Position.Y - res.Viewport.Y), res.GetInvertMatrix()).ToPoint();

                    if (closeButton.Rectangle.Contains(pos)) {
                        // Each Click restarts the 0.4 s wait, so repeated touches push OnClick
                        // later.
                        closeButton.Click(gameTime);
                    }
                }
            }
        }

    }
}
