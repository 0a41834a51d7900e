using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Linq;
using View.Controls;
using View.Dialogs;
using View.Game;

namespace View.Screens {
    /// <summary>
    /// Victory screen: a title label and two buttons over a solid dark blue fill, with no dialog
    /// support.
    /// </summary>
    public class WinScreen : IScreen {
        private IGame game;
        private Texture2D backgroundTexture;
        private List<IGameControl> controls;

        public WinScreen(IGame game) {
            this.game = game;

            // background
            backgroundTexture = new Texture2D(this.game.SpriteBatch.GraphicsDevice, 1, 1);
            // A 1x1 texture stretched over the whole screen in Draw gives a flat colour without a
            // content asset.
            backgroundTexture.SetData(new Color[] { Color.DarkBlue });

            // UI
            controls = new List<IGameControl>();

            // Called after the list is created, since InitializeUI clears and refills it.
            InitializeUI();
        }


        public void Draw(GameTime gameTime) {
            // background
            game.SpriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, game.Resolution.Width, game.Resolution.Height), Color.White);

            // UI
            foreach (IGameControl control in this.controls)  {
                control.Draw(gameTime);
            }
        }

        public void InitializeUI() {
            var repo = game.RepositoryManager.TextureRepository;
            Button newButton = null;
            Label newLabel = null;
            int centerX = game.Resolution.Width / 2;
            int x = 0;
            int y = 0;

            // controls
            controls.Clear();

            // title
            x = 180;
            // Here x holds the width (180) and y the left edge, so centerX 240 gives y = 240 - 90
            // = 150; all three controls share this column.
            y = centerX - x / 2;
            newLabel = new Label(game.SpriteBatch, new Rectangle(y, 160, x, 100), repo.GetContent("ui-label-game-win"));
            controls.Add(newLabel);

            // main menu button
            newButton = new Button(game.SpriteBatch, new Rectangle(y, 350, x, 50), repo.GetContent("ui-button-MainMenu"), repo.GetContent("ui-button-MainMenu-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(MainMenuButton_OnClick);
            controls.Add(newButton);

            // quit button
            newButton = new Button(game.SpriteBatch, new Rectangle(y, 450, x, 50), repo.GetContent("ui-button-Quit"), repo.GetContent("ui-button-Quit-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(QuitButton_OnClick);
            controls.Add(newButton);
        }

        public void CloseDialog() {

        }

        public void ShowDialog(IDialog dialog) {

        }

        public void Update(GameTime gameTime) {
            TouchCollection touches = TouchPanel.GetState();
            TouchLocation touch = new TouchLocation();

            if (touches.Count > 0) {
                touch = touches[0];
            }
            
            // controls
            foreach (IGameControl control in this.controls) {
                control.Update(gameTime);
            }

            // click controls
            if (game.CanProcessInput(gameTime, touch)) {
                if (touch.State != TouchLocationState.Invalid) {
                    Point pos;

                    // Touch is in window pixels; removing the viewport offset and applying the
                    // inverse scaling matrix maps it into virtual resolution, the space the button
                    // rectangles use.
                    pos = Vector2.Transform(new Vector2(touch.Position.X - game.Resolution.Viewport.X, touch.Position.Y - game.Resolution.Viewport.Y), game.Resolution.GetInvertMatrix()).ToPoint();

                    // Only controls of exactly type Button are hit-tested; labels are skipped.
                    foreach (Button button in controls.Where(c => c.GetType() == typeof(Button))) {
                        if (button.Rectangle.Contains(pos)) {
                            // This only starts the press; OnClick fires from Button.Update about
                            // 0.4 s later.
                            button.Click(gameTime);
                        }
                    }
                }
            }
        }



        #region Events

        private void MainMenuButton_OnClick(object s, GameEventArgs e) {
            // Records the input time so that CanProcessInput can use it for the next touch.
            game.SetLastInputTime(e.GameTime);
            game.SetActiveScreen(ScreenTypes.Menu);
            game.PlaySong(game.RepositoryManager.SongRepository.GetContent("title"));
        }

        private void QuitButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.Exit();
        }

        #endregion

    }
}
