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
    public class WinScreen : ButtonScreen {
        private string labelName;

        public WinScreen(IGame game) : this(game, "ui-label-game-win", Color.DarkBlue) {
        }

        /// <summary>
        /// Another result screen, such as the lose screen, is this one with its own label and
        /// colour.
        /// </summary>
        protected WinScreen(IGame game, string labelName, Color color) : base(game, color) {
            this.labelName = labelName;

            // Called after the list is created, since InitializeUI clears and refills it.
            InitializeUI();
        }

        public override void InitializeUI() {
            var repo = game.RepositoryManager.TextureRepository;
            Button newButton = null;
            Label newLabel = null;
            int centerX = game.Resolution.Width / 2;
            int w = 0;
            int x = 0;

            // controls
            controls.Clear();

            // title
            w = 180;
            // With centerX 240 the left edge is x = 240 - 90 = 150; all three controls share this
            // column.
            x = centerX - w / 2;
            newLabel = new Label(game.SpriteBatch, new Rectangle(x, 160, w, 100), repo.GetContent(labelName));
            controls.Add(newLabel);

            // main menu button
            newButton = new Button(game.SpriteBatch, new Rectangle(x, 350, w, 50), repo.GetContent("ui-button-MainMenu"), repo.GetContent("ui-button-MainMenu-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(MainMenuButton_OnClick);
            controls.Add(newButton);

            // quit button
            newButton = new Button(game.SpriteBatch, new Rectangle(x, 450, w, 50), repo.GetContent("ui-button-Quit"), repo.GetContent("ui-button-Quit-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(QuitButton_OnClick);
            controls.Add(newButton);
        }
    }
}
