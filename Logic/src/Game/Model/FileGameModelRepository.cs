/*
 * Saves a GameModel to one file path by letting the model write itself to a StreamWriter. Loads it
 * back by parsing that file as XML and handing the document to XmlGameModelLoader, which fills a
 * new GameModel using the repository manager.
 */
using System;
using System.IO;
using System.Xml.Linq;

using Logic.Content;
using Data.Game;
using Data.World;
using Data.Characters;

namespace Logic.Game.Model {
    public class FileGameModelRepository : IGameModelRepository {
        // attributes
        private IRepositoryManager repositoryManager;
        private string filename;

        public FileGameModelRepository(IRepositoryManager repositoryManager, string filename) {
            this.repositoryManager = repositoryManager;
            this.filename = filename;
        }

        public void Save(GameModel gameModel) {
            StreamWriter writer = null;

            writer = new StreamWriter(filename);

            gameModel.Save(writer);

            writer.Close();
        }

        public GameModel Load() {
            GameModel gameModel = null;
            StreamReader reader = null;
            XDocument xmlDoc = null;

            try {
                reader = new StreamReader(filename);
            }
            catch (Exception) {
                // A file that cannot be opened, such as a missing save, gives null instead of an
                // exception.
                return null;
            }

            gameModel = new GameModel();
            try {
                xmlDoc = XDocument.Load(reader);
            }
            finally {
                // The reader is closed whether or not parsing succeeds, and a parse error still
                // reaches the caller.
                reader.Close();
            }

            XmlGameModelLoader loader = new XmlGameModelLoader(repositoryManager, gameModel, xmlDoc);

            loader.Load();

            return gameModel;
        }
    }
}
