using Logic.Game.Model;
using Microsoft.Xna.Framework;
using View.Controls;
using View.Game;

namespace View.Screens {
    /// <summary>
    /// Opened from the game screen: a pause label and Resume, Save, Main Menu and Quit buttons
    /// over a solid dark slate fill.
    /// </summary>
    public class PauseScreen : ButtonScreen {
        public PauseScreen(IGame game) : base(game, Color.DarkSlateGray) {
            // Called after the list is created, since InitializeUI clears and refills it.
            InitializeUI();
        }

        public override void InitializeUI() {
            // controls
            controls.Clear();
            AddLabel("ui-label-game-pause", 160);
            AddButton("Resume", 350, ResumeButton_OnClick);
            AddButton("Save", 450, SaveButton_OnClick);
            AddButton("MainMenu", 550, MainMenuButton_OnClick);
            AddButton("Quit", 650, QuitButton_OnClick);
        }

        #region Events

        private void ResumeButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.SetActiveScreen(ScreenTypes.Game);
        }

        private void SaveButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            new IsolatedModelRepository(game.RepositoryManager).Save(game.Model);
        }

        #endregion

    }
}
