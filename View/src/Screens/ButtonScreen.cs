/*
 * Draws a one-pixel texture stretched over the whole resolution, then every control in list order.
 * Update first updates all controls, then, if the game accepts input, maps the first touch into
 * screen coordinates and clicks each button under it. Subclasses fill the control list in
 * InitializeUI through AddLabel and AddButton, which place 180 px wide controls at the horizontal
 * centre. The shared Main Menu and Quit handlers record the input time before they act.
 */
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
    /// A screen of labels and buttons over a solid fill, with no dialog support; InitializeUI
    /// fills the controls.
    /// </summary>
    public abstract class ButtonScreen : IScreen {
        protected IGame game;
        private Texture2D backgroundTexture;
        protected List<IGameControl> controls;

        protected ButtonScreen(IGame game, Color color) {
            this.game = game;

            // background
            backgroundTexture = new Texture2D(this.game.SpriteBatch.GraphicsDevice, 1, 1);
            // A single texel holds the fill colour; Draw stretches it over the resolution's full
            // rectangle.
            backgroundTexture.SetData(new Color[] { color });

            // UI
            controls = new List<IGameControl>();
        }


        public void Draw(GameTime gameTime) {
            // background
            game.SpriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, game.Resolution.Width, game.Resolution.Height), Color.White);

            // UI
            foreach (IGameControl control in this.controls)  {
                control.Draw(gameTime);
            }
        }

        /// <summary>
        /// The base constructor does not call this, so subclasses call it after the list exists.
        /// Each shown override clears the list first, so a second call does not duplicate controls.
        /// </summary>
        public abstract void InitializeUI();

        /// <summary>
        /// Adds a 180 px wide label, centred across the screen, with its top at y.
        /// </summary>
        protected void AddLabel(string textureName, int y) {
            // Half the screen width less half of 180 centres the label. For example, a width of
            // 720 gives x = 270, so the label spans 270 to 450.
            int x = game.Resolution.Width / 2 - 90;
            controls.Add(new Label(game.SpriteBatch, new Rectangle(x, y, 180, 100), game.RepositoryManager.TextureRepository.GetContent(textureName)));
        }

        /// <summary>
        /// Adds a button under the label's column, drawn with the textures ui-button-word and
        /// ui-button-word-Pressed.
        /// </summary>
        protected void AddButton(string word, int y, Button.GameEventHandler onClick) {
            var repo = game.RepositoryManager.TextureRepository;
            int x = game.Resolution.Width / 2 - 90;
            Button button = new Button(game.SpriteBatch, new Rectangle(x, y, 180, 50), repo.GetContent("ui-button-" + word), repo.GetContent("ui-button-" + word + "-Pressed"));
            button.OnClick += onClick;
            controls.Add(button);
        }

        public void CloseDialog() {

        }

        public void ShowDialog(IDialog dialog) {

        }

        public void Update(GameTime gameTime) {
            TouchCollection touches = TouchPanel.GetState();
            // A default TouchLocation has the Invalid state, so with no touch the click step is
            // skipped.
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

                    // The viewport offset comes off first, then the inverse matrix maps window
                    // pixels into the resolution that control rectangles use.
                    pos = Vector2.Transform(new Vector2(touch.Position.X - game.Resolution.Viewport.X, touch.Position.Y - game.Resolution.Viewport.Y), game.Resolution.GetInvertMatrix()).ToPoint();

                    // An exact type match skips labels and any Button subclass. Overlapping
                    // buttons are all clicked.
                    foreach (Button button in controls.Where(c => c.GetType() == typeof(Button))) {
                        if (button.Rectangle.Contains(pos)) {
                            button.Click(gameTime);
                        }
                    }
                }
            }
        }

        #region Events

        protected void MainMenuButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.SetActiveScreen(ScreenTypes.Menu);
            game.PlaySong(game.RepositoryManager.SongRepository.GetContent("title"));
        }

        protected void QuitButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.Exit();
        }

        #endregion
    }
}
