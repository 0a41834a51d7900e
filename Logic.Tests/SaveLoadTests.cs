/*
 * Builds one varied game in the constructor, saves it through the isolated-storage repository or a
 * file repository, loads it back and compares the two. xUnit runs the constructor before each
 * test, so every test gets a fresh model built from the shared fixture's repositories.
 * AssertSameGame compares the turn, the log, the tiles and the characters, using one-line Describe
 * strings for the characters. It also checks that each loaded character and its cell refer to each
 * other.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Data.Characters;
using Data.Game;
using Data.World;
using Logic.Content;
using Logic.Game.Model;
using Logic.World;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// A game with two tiles, a moved and hurt player, an enemy on each tile, a turn and a log,
    /// saved and loaded with the program's repositories.
    /// </summary>
    [Collection("Game")]
    public class SaveLoadTests
    {
        private IRepositoryManager repositories;
        private GameModel model;

        public SaveLoadTests(GameFixture fixture)
        {
            repositories = fixture.Game.RepositoryManager;
            model = new GameModelFactory(repositories).Create();
            Tile tile = model.GetTile(0, 0);
            // The neighbour at 1,0 is made from the first tile's right-edge cell 4,2, as a walk
            // off that edge makes it.
            Tile next = new TileFactory(repositories, model).Create(tile.Cells[4][2], 1, 0);
            model.AddTile(1, 0, next);

            new CharacterMover(model.Player).Move(tile.Cells[3][2]);
            model.Player.CharacterStatistics.Health = 7;
            model.Player.CharacterStatistics.Experience = 4;
            // The goblin's health of 2 and the player's changed values differ from what the
            // repositories hold, so the load has to restore them rather than rebuild them.
            fixture.Place(model, "Goblin", next.Cells[2][2]).CharacterStatistics.Health = 2;
            fixture.Place(model, "Slime", tile.Cells[1][1]);
            model.Turn = 5;
            model.AddLogMessage("first");
            // Quotes in a log line check that the saved form keeps them intact.
            model.AddLogMessage("second \"quoted\"");
            model.AddLogMessage("third");
        }

        [Fact]
        public void AGameSavedInTheSaveSlotComesBackWhole()
        {
            IsolatedModelRepository repository = new IsolatedModelRepository(repositories);

            repository.Save(model);

            AssertSameGame(model, repository.Load());
        }

        [Fact]
        public void AGameSavedToANamedFileComesBackWhole()
        {
            string filename = Path.Combine(Path.GetTempPath(), "saved-game.xml");
            FileGameModelRepository repository = new FileGameModelRepository(repositories, filename);

            repository.Save(model);

            AssertSameGame(model, repository.Load());
            File.Delete(filename);
        }

        [Fact]
        public void LoadingWithNothingSavedGivesNull()
        {
            IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("game.save");

            Assert.Null(new IsolatedModelRepository(repositories).Load());
            Assert.Null(new FileGameModelRepository(repositories, Path.Combine(Path.GetTempPath(), "no-such-game.xml")).Load());
        }

        private static void AssertSameGame(GameModel expected, GameModel actual)
        {
            Assert.Equal(expected.Turn, actual.Turn);
            Assert.Equal(expected.Log, actual.Log);
            Assert.Equal(expected.NumTiles, actual.NumTiles);
            // Tiles is keyed by column and then by row; flattening the column values visits each
            // tile once.
            foreach (Tile tile in expected.Tiles.Values.SelectMany(column => column.Values))
            {
                Tile loaded = actual.GetTile(tile.X, tile.Y);
                Assert.Equal(tile.TileSetting, loaded.TileSetting);
                Assert.All(new[] { TileSide.Top, TileSide.Bottom, TileSide.Left, TileSide.Right }, side => Assert.Equal(tile.IsSideBlocked(side), loaded.IsSideBlocked(side)));
                // Cell IDs are compared in the same nested order, so a cell that lands elsewhere
                // in the tile also fails.
                Assert.Equal(tile.Cells.SelectMany(c => c).Select(c => c.ID), loaded.Cells.SelectMany(c => c).Select(c => c.ID));
            }
            Assert.Equal(Describe(expected.Player), Describe(actual.Player));
            // The loaded cell must point back at the loaded player itself, not merely at an equal
            // copy.
            Assert.Same(actual.Player, actual.Player.CurrentCell.Character);
            // Sorting the summaries lets the enemies come back in any order.
            Assert.Equal(expected.Enemies.Select(Describe).OrderBy(e => e), actual.Enemies.Select(Describe).OrderBy(e => e));
            Assert.All(actual.Enemies, enemy => Assert.Same(enemy, enemy.CurrentCell.Character));
        }

        /// <summary>
        /// A character's name, place and statistics in one line.
        /// </summary>
        private static string Describe(ICharacter character)
        {
            CharacterStatistics s = character.CharacterStatistics;
            Cell cell = character.CurrentCell;
            string name = character is Enemy enemy ? enemy.Name : "Player";
            // E.g. the goblin placed above reads as "Goblin 1,0:2,2 2/…", tile coordinates before
            // the colon and cell coordinates after it.
            return $"{name} {cell.Tile.X},{cell.Tile.Y}:{cell.X},{cell.Y} {s.Health}/{s.MaxHealth} {s.Attack} {s.Defence} {s.Speed} {s.Experience}/{s.ExperienceToNextLevel}";
        }
    }
}
