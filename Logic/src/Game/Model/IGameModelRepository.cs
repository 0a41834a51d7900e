using Data.Game;

namespace Logic.Game.Model {
    /// <summary>
    /// An interface describing the contract that should be observed for all 
    /// implementations of repositories for GameModel.
    /// </summary>
    public interface IGameModelRepository
    {
        /// <summary>
        /// Save overwrites whatever was stored before.
        /// </summary>
        void Save(GameModel gameModel);

        /// <summary>
        /// Returns null when nothing has been saved.
        /// </summary>
        GameModel Load();
    }
}
