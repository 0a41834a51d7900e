using System.IO;
using System.Xml.Linq;

using System.IO.IsolatedStorage;

using Logic.Content;

using Data.Game;

namespace Logic.Game.Model {
    /// <summary>
    /// A iso store repository for GameModel. This repository can be used to/from
    /// to save and load the given game state using the isolated storage for windows
    /// based operating systems like windows 7 and 8.
    /// </summary>
    public class IsolatedModelRepository : IGameModelRepository
    {
        /// <summary>
        /// The save file name is fixed, so each user store holds at most one saved game.
        /// </summary>
        private IRepositoryManager repositoryManager;

        private IsolatedStorageFile dataFile;
        private string filename;

        /// <summary>
        /// Creates a new repository that uses an isolated storage to save and
        /// load the the state of the currents play context for the logic.
        /// </summary>
        public IsolatedModelRepository(IRepositoryManager repositoryManager)
        {
            this.repositoryManager = repositoryManager;

            //Save game to save file.
            filename = "game.save";

            //Setup store.
            dataFile = IsolatedStorageFile.GetUserStoreForApplication();
        }

        /// <summary>
        /// Saves the gameModel to the repositories file stream.
        /// </summary>
        /// <param name="gameModel">The GameModel to Save.</param>
        /// <remarks>
        /// Pre: GameModel != null
        /// 
        /// Post: gameModel is saved to the isolated storage's specified file.
        /// </remarks>
        public void Save(GameModel gameModel)
        {
            StreamWriter writer = null;
            // The old file is deleted first so a shorter save never leaves trailing bytes from the
            // previous one.
            if(dataFile.FileExists(filename))
            {
                dataFile.DeleteFile(filename);
            }

            IsolatedStorageFileStream fileStream = dataFile.CreateFile(filename);
            writer = new StreamWriter(fileStream);

            // If saving throws, the writer and stream are not closed and the file may be left
            // partly written.
            gameModel.Save(writer);

            writer.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Loads the gameModel from the repositories file stream.
        /// </summary>
        /// <returns>The GameModel that is loaded from the current file stream.</returns>
        /// <remarks>
        /// Pre: true
        /// 
        /// Post: gameModel is loaded from the isolated stores specified file.
        /// </remarks>
        public GameModel Load()
        {
            // Returns null when no save file exists; callers must then create a new game.
            GameModel gameModel = null;
            XDocument document = null;
            if (dataFile.FileExists(filename))
            {
                IsolatedStorageFileStream fileStream = dataFile.OpenFile(filename, FileMode.Open);
                gameModel = new GameModel();
                // A malformed file or a failing loader throws to the caller; the stream is closed
                // either way.
                try
                {
                    document = XDocument.Load(fileStream);
                    XmlGameModelLoader loader = new XmlGameModelLoader(repositoryManager, gameModel, document);
                    loader.Load();
                }
                finally
                {
                    fileStream.Close();
                }
            }

            return gameModel;
        }
    }
}
