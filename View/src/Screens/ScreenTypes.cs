/*
 * Values passed to IGame.SetActiveScreen to choose which screen is active.
 */
namespace View.Screens {
    public enum ScreenTypes {
        Menu,
        Pause,
        Game,
        Win,
        Lose
    }
}
