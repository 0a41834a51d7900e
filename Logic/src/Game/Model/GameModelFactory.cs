/*
 * Builds a new game: an empty model, one tile from TileFactory placed at grid position 0,0, and a
 * player from PlayerFactory with starting statistics, who is then moved onto that tile's center
 * cell.
 */
using Data.Characters;
using Data.Game;
using Data.World;

using Logic.Characters;
using Logic.Content;
using Logic.World;

namespace Logic.Game.Model {
    public class GameModelFactory {
        private IRepositoryManager repositoryManager;
        public GameModelFactory(IRepositoryManager repositoryManager) {
            this.repositoryManager = repositoryManager;
        }

        public GameModel Create() {
            GameModel model = new GameModel();

            //Create Tile
            TileFactory tileFactory = new TileFactory(repositoryManager, model);
            Tile tile = tileFactory.Create();
            tile.X = 0;
            tile.Y = 0;
            // The tile is added before the player is created, so the cell the player moves onto
            // already belongs to the model.
            model.AddTile(0, 0, tile);
            
            //Create Player
            PlayerFactory factory = new PlayerFactory(repositoryManager);
            Player player = factory.Create(model);
            model.Player = player;

            //Move Player onto center cell of initial tile.
            CharacterMover move = new CharacterMover(player);
            // Indexing [2][2] needs the tile's cell grid to have at least three rows and three
            // columns.
            move.Move(tile.Cells[2][2]);

            return model;
        }
    }
}
