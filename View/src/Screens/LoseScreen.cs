using Microsoft.Xna.Framework;
using View.Game;

namespace View.Screens {
    /// <summary>
    /// Shown when the player dies: the win screen's Main Menu and Quit under a lose label, over a
    /// dark red fill.
    /// </summary>
    public class LoseScreen : WinScreen {
        public LoseScreen(IGame game) : base(game, "ui-label-game-lose", Color.DarkRed) {
        }
    }
}
