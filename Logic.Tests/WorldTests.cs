/*
 * Checks PathFinder, CharacterMover, CellSelector, GameModel and ExplorationEventExecutor on a
 * model built from MockRepositoryManager, with no game running. xUnit makes a new instance, and so
 * a new model, for every test, so walls, moves and log lines never carry over. AddTile puts a
 * fresh tile beside the first for tests that cross a tile edge. TileFactoryTests instead joins the
 * Game collection to build tiles from the game's real cells.
 */
using System.Collections.Generic;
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
    /// The world's rules on a new game made with the mock repositories: every cell is plain
    /// passable ground there, and the player stands on cell 2,2 of tile 0,0.
    /// </summary>
    public class WorldTests
    {
        private IRepositoryManager repositories = new MockRepositoryManager();
        private GameModel model;
        private Tile tile;

        public WorldTests()
        {
            model = new GameModelFactory(repositories).Create();
            tile = model.GetTile(0, 0);
        }

        private Tile AddTile(int x, int y)
        {
            Tile newTile = new TileFactory(repositories, model).Create();
            model.AddTile(x, y, newTile);
            return newTile;
        }

        [Fact]
        public void PathFinderTakesAShortestRouteWithinTheDistanceAroundEnemies()
        {
            Cell start = tile.Cells[2][2];
            // The enemy only has to stand in the way; its second argument is left null.
            Enemy enemy = new Enemy("Rat", null);

            // 4,2 is two steps from 2,2; 4,4 would take four steps, more than the distance 3
            // allows.
            Assert.Equal(new[] { tile.Cells[3][2], tile.Cells[4][2] }, new PathFinder(model, false).FindPath(start, tile.Cells[4][2], 5));
            Assert.Null(new PathFinder(model, false).FindPath(start, tile.Cells[4][4], 3));

            new CharacterMover(enemy).Move(tile.Cells[3][2]);
            List<Cell> around = new PathFinder(model, false).FindPath(start, tile.Cells[4][2], 5);
            // With 3,2 taken, the shortest way round needs four cells, e.g. 2,3, 3,3, 4,3, 4,2, so
            // a limit of 3 is too short.
            Assert.Equal(4, around.Count);
            Assert.DoesNotContain(tile.Cells[3][2], around);
            Assert.Null(new PathFinder(model, false).FindPath(start, tile.Cells[4][2], 3));
            // With true the enemy no longer blocks, and the two-step path comes back.
            Assert.Equal(2, new PathFinder(model, true).FindPath(start, tile.Cells[4][2], 3).Count);
        }

        [Fact]
        public void PathFinderCrossesIntoANeighbouringTileAndStopsAtAMissingTileOrAWall()
        {
            Tile right = AddTile(1, 0);

            // From the right edge cell 4,2, one step reaches the right tile's 0,2.
            Assert.Equal(new[] { right.Cells[0][2] }, new PathFinder(model, false).FindPath(tile.Cells[4][2], right.Cells[0][2], 1));
            // The tile to the left is missing, so the search from the left edge stays on this tile.
            Assert.Equal(4, new PathFinder(model, false).FindPath(tile.Cells[0][2], tile.Cells[4][2], 10).Count);

            // A wall down the whole near column shuts the tile off.
            foreach (Cell cell in right.Cells[0])
            {
                cell.IsPassable = false;
            }
            // With column 0 of the right tile walled, no path within 10 steps reaches its cell
            // 2,2.
            Assert.Null(new PathFinder(model, false).FindPath(tile.Cells[4][2], right.Cells[2][2], 10));
        }

        [Fact]
        public void CharacterMoverTurnsTheCharacterTheWayItGoesAndRefusesAWall()
        {
            Player player = model.Player;
            CharacterMover mover = new CharacterMover(player);
            Tile right = AddTile(1, 0);

            // Moving to a lower y faces Up, to a lower x Left, and to a higher x Right.
            mover.Move(tile.Cells[2][1]);
            Assert.Equal(Position.Up, player.ActivePosition);
            mover.Move(tile.Cells[1][1]);
            Assert.Equal(Position.Left, player.ActivePosition);
            // No assertion follows this jump from 1,1 to 4,1; it only sets up the step across the
            // tile edge.
            mover.Move(tile.Cells[4][1]);
            mover.Move(right.Cells[0][1]);
            Assert.Equal(Position.Right, player.ActivePosition);
            mover.Move(tile.Cells[4][1]);
            Assert.Equal(Position.Left, player.ActivePosition);
            // Leaving a cell clears its Character, so the right tile's cell is empty again.
            Assert.Null(right.Cells[0][1].Character);

            tile.Cells[4][2].IsPassable = false;
            mover.Move(tile.Cells[4][2]);
            // A move onto an impassable cell is refused: the player stays on 4,1 and the wall cell
            // stays empty.
            Assert.Same(tile.Cells[4][1], player.CurrentCell);
            Assert.Null(tile.Cells[4][2].Character);
        }

        [Fact]
        public void CellSelectorMarksACellAndThePathWithinThePlayersSpeed()
        {
            CellSelector selector = new CellSelector(model);
            Player player = model.Player;

            selector.Select(player, tile.Cells[2][3]);
            Assert.Same(tile.Cells[2][3], model.SelectedCell);
            Assert.Equal(new[] { tile.Cells[2][3] }, model.HighlightedCells);
            // The path holds the selected cell, but only the cells before it are flagged
            // IsHighlighted, as 2,3 is once 2,4 is chosen.
            Assert.False(tile.Cells[2][3].IsHighlighted);

            selector.Select(player, tile.Cells[2][4]);
            // A new selection takes the mark off the old one.
            Assert.False(tile.Cells[2][3].IsSelected);
            Assert.True(tile.Cells[2][4].IsSelected);
            Assert.Equal(new[] { tile.Cells[2][3], tile.Cells[2][4] }, model.HighlightedCells);
            Assert.True(tile.Cells[2][3].IsHighlighted);

            selector.Deselect();
            Assert.Empty(model.HighlightedCells);
            Assert.False(tile.Cells[2][3].IsHighlighted || tile.Cells[2][4].IsSelected);

            player.CharacterStatistics.Speed = 1;
            selector.Select(player, tile.Cells[2][4]);
            // At Speed 1 a cell two steps away is out of reach, so nothing is selected and no path
            // is kept.
            Assert.False(tile.Cells[2][4].IsSelected);
            Assert.Empty(model.HighlightedCells);
        }

        [Fact]
        public void GameModelKeepsTheNewestFiveLogLinesAndTheFirstTileAtAPlace()
        {
            Tile other = new TileFactory(repositories, model).Create();
            // X 7 shows whether the refused AddTile changed the tile's coordinates.
            other.X = 7;

            for (int i = 1; i <= 6; i++)
            {
                model.AddLogMessage("m" + i);
            }
            model.AddTile(0, 0, other);

            // Six messages leave the newest five, newest first, and m1 drops out.
            Assert.Equal(new[] { "m6", "m5", "m4", "m3", "m2" }, model.Log);
            // 0,0 is already taken, so the first tile stays and the count stays 1.
            Assert.Same(tile, model.GetTile(0, 0));
            Assert.Equal(1, model.NumTiles);
            Assert.Equal(7, other.X);
        }

        [Fact]
        public void AnEventThatHappensChangesHealthWithinItsBoundsAndIsLogged()
        {
            ExplorationEventExecutor executor = new ExplorationEventExecutor(model);
            CharacterStatistics statistics = model.Player.CharacterStatistics;

            Assert.Equal("Bats", executor.ExecuteEvent(new ExplorationEvent() { HealthChange = -3, Chance = 1, Text = "Bats" }));
            // A new player has 10 health here: −3 leaves 7, and the event's Text is returned.
            Assert.Equal(7, statistics.Health);
            Assert.Equal("Event causes 3 damage", model.Log[0]);

            executor.ExecuteEvent(new ExplorationEvent() { HealthChange = 5, Chance = 1 });
            // +5 from 7 is capped at 10, yet the log names the full 5.
            Assert.Equal(10, statistics.Health);
            Assert.Equal("Event heals 5 damage", model.Log[0]);

            // Chance 0 never happens: the empty string comes back, health is unchanged and nothing
            // is logged, so the log still holds two lines.
            Assert.Equal("", executor.ExecuteEvent(new ExplorationEvent() { HealthChange = -3, Chance = 0 }));
            Assert.Equal(10, statistics.Health);
            Assert.Equal(2, model.Log.Count);
        }
    }

    /// <summary>
    /// Tiles made from the program's cells, where walls are walls.
    /// </summary>
    [Collection("Game")]
    public class TileFactoryTests
    {
        private GameFixture fixture;

        public TileFactoryTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ANewTileIsOpenTowardsTheSourceCellWhateverIsDrawnAndWalledAtTheCorners()
        {
            GameModel model = new GameModelFactory(fixture.Game.RepositoryManager).Create();
            TileFactory factory = new TileFactory(fixture.Game.RepositoryManager, model);
            Cell[][] cells = model.GetTile(0, 0).Cells;
            // Each source is the middle cell of one edge of tile 0,0, paired with the side of the
            // new tile that faces it, e.g. the left edge cell 0,2 with Right.
            var sources = new[] { (cells[0][2], TileSide.Right), (cells[2][0], TileSide.Bottom), (cells[4][2], TileSide.Left), (cells[2][4], TileSide.Top) };

            foreach (var (source, facing) in sources)
            {
                // What Create draws varies between calls, so each source is tried 40 times.
                for (int i = 0; i < 40; i++)
                {
                    Tile tile = factory.Create(source, 0, 0);
                    // The entry cell is the middle cell of the facing side.
                    Cell entry = facing == TileSide.Right ? tile.Cells[4][2] : facing == TileSide.Bottom ? tile.Cells[2][4] : facing == TileSide.Left ? tile.Cells[0][2] : tile.Cells[2][0];

                    Assert.False(tile.IsSideBlocked(facing));
                    Assert.True(entry.IsPassable);
                    Assert.All(new[] { tile.Cells[0][0], tile.Cells[0][4], tile.Cells[4][0], tile.Cells[4][4] }, corner => Assert.False(corner.IsPassable));
                }
            }
        }
    }
}
