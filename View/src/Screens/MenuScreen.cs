using Data.Game;
using Logic.Game.Model;
using Microsoft.Xna.Framework;
using View.Controls;
using View.Game;

namespace View.Screens {
    /// <summary>
    /// First screen, shown while no game exists: a title label and New Game, Continue and Quit
    /// buttons over a solid dark green fill.
    /// </summary>
    public class MenuScreen : ButtonScreen {
        public MenuScreen(IGame game) : base(game, Color.DarkGreen) {
            // Called after the list is created, since InitializeUI clears and refills it.
            InitializeUI();
        }

        public override void InitializeUI() {
            // controls
            controls.Clear();
            AddLabel("ui-label-game-title", 160);
            AddButton("NewGame", 350, NewGameButton_OnClick);
            AddButton("Continue", 450, ContinueButton_OnClick);
            AddButton("Quit", 550, QuitButton_OnClick);
        }

        #region Events

        private void NewGameButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.Model = new GameModelFactory(game.RepositoryManager).Create();
            game.StopSong();
            game.SetActiveScreen(ScreenTypes.Game);
        }

        private void ContinueButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            GameModel model = new IsolatedModelRepository(game.RepositoryManager).Load();

            // With nothing saved the menu stays as it is.
            if (model != null) {
                game.Model = model;
                game.StopSong();
                game.SetActiveScreen(ScreenTypes.Game);
            }
        }

        #endregion

    }
}
