/*
 * Builds the square cell grids of tiles. Every cell comes from a template in the cell repository,
 * chosen by the tile's setting: corners are always walls, sides marked blocked become walls, and
 * the rest is floor. Create() gives an open grass tile. Create(sourceCell, tx, ty) derives a tile
 * from the cell the player stands on, possibly changing the setting and blocking random sides.
 * CreateVictoryTile lays out a fixed open tile with a circle in its centre.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework.Graphics;
using Data.World;
using Data.Game;
using Logic.Content;

namespace Logic.World {
    public class TileFactory {
        // attributes
        private IRepositoryManager repositoryManager;
        private GameModel gameModel;

        public TileFactory(IRepositoryManager repositoryManager, GameModel gameModel) {
            this.repositoryManager = repositoryManager;
            this.gameModel = gameModel;
        }

        public Tile Create() {
            // The starting layout is Grass with no blocked sides, so only the corners are walls.
            return CreateTile(TileSetting.Grass, new bool[4]{false, false, false, false});
        }

        // Create random tile setting with 30% chance of changing setting from source cell tile setting
        public Tile Create (Cell sourceCell, int tx, int ty) {            
            // Check for changing tile setting
            TileSetting setting = GetRandomTileSetting(sourceCell.Tile.TileSetting, 0.3);
            
            
            // Create random blocked sides with bias toward blocked side by using source cell side
            bool[] blockedSides = new bool[4];
            // Each side except the one facing the source cell (the opposite of the source cell's
            // side, in IsBlockedSide's indices) is blocked with 25% chance, so the tile is always
            // enterable from where the player came.
            Random random = new Random();
            double blockedBias = 0.25;
            TileSide? side = sourceCell.GetSide();

            // A source cell that reports no side produces no tile.
            if (side == null) {
                return null;
            }

            // For example, with a source on the Left edge the new tile lies to the left, so its
            // right side (index 3) stays open.
            if (side == TileSide.Left) {
                blockedSides[0] = random.NextDouble() < blockedBias;
                blockedSides[1] = random.NextDouble() < blockedBias;
                blockedSides[2] = random.NextDouble() < blockedBias;
                blockedSides[3] = false;
            }
            else if (side == TileSide.Top) {
                blockedSides[0] = random.NextDouble() < blockedBias;
                blockedSides[1] = false;
                blockedSides[2] = random.NextDouble() < blockedBias;
                blockedSides[3] = random.NextDouble() < blockedBias;
            }
            else if (side == TileSide.Right) {
                blockedSides[0] = random.NextDouble() < blockedBias;
                blockedSides[1] = random.NextDouble() < blockedBias;
                blockedSides[2] = false;
                blockedSides[3] = random.NextDouble() < blockedBias;
            }
            else if (side == TileSide.Bottom) {
                blockedSides[0] = false;
                blockedSides[1] = random.NextDouble() < blockedBias;
                blockedSides[2] = random.NextDouble() < blockedBias;
                blockedSides[3] = random.NextDouble() < blockedBias;
            }

            return CreateTile(setting, blockedSides);
        }

        private TileSetting GetRandomTileSetting(TileSetting current, double chanceToChange) {
            TileSetting setting = current;

            // The pick is drawn from all enum values and can land on the current one, so the
            // setting changes less often than chanceToChange suggests.
            Array values = typeof(TileSetting).GetEnumValues();
            Random random = new Random();

            if (random.NextDouble() <= chanceToChange) {
                setting = (TileSetting)values.GetValue(random.Next(values.Length));
            }

            return setting;
        }

        /// <summary>
        /// Corner cells always get the wall key, in both CreateTile and CreateVictoryTile, so open
        /// edges connect only through non-corner cells.
        /// </summary>
        private bool IsCorner(int x, int y) {
            bool corner = false;

            if (x == 0 && y == 0) {
                corner = true;
            }
            else if (x == 0 && y == Tile.NUM_CELLS - 1) {
                corner = true;
            }
            else if (x == Tile.NUM_CELLS - 1 && y == 0) {
                corner = true;
            }
            else if (x == Tile.NUM_CELLS - 1 && y == Tile.NUM_CELLS - 1) {
                corner = true;
            }

            return corner;
        }

        private bool IsCenter(int x, int y) {
            bool center = false;
            // Integer division gives the middle cell of an odd grid; for example, NUM_CELLS 5
            // gives (2, 2). An even grid gets the cell just past the middle.
            int centerX = Tile.NUM_CELLS / 2;
            int centerY = Tile.NUM_CELLS / 2;

            if (centerX == x && centerY == y) {
                center = true;
            }

            return center;
        }

        /// <summary>
        /// Index 0 is the top row (y 0), 1 the bottom row, 2 the left column (x 0) and 3 the right
        /// column. This matches the blockedSides array that Create fills and Tile receives.
        /// </summary>
        private bool IsBlockedSide(int x, int y, bool[] blockedSides) {
            bool blocked = false;

            if (x == 0 && blockedSides[2]) {
                blocked = true;
            }
            else if (y == 0 && blockedSides[0]) {
                blocked = true;
            }
            else if (x == Tile.NUM_CELLS - 1 && blockedSides[3]) {
                blocked = true;
            }
            else if (y == Tile.NUM_CELLS - 1 && blockedSides[1]) {
                blocked = true;
            }

            return blocked;
        }

        private Tile CreateTile(TileSetting tileSetting, bool[] blockedSides) {
            Texture2D tileTexture = repositoryManager.TextureRepository.GetContent("textures-outline-tile");
            Tile tile = null;

            // Both keys fall back to "grass" for a setting not listed below.
            string floorKey = "grass";
            string wallKey = "grass";
            string cellKey = "";

            if (tileSetting == TileSetting.Grass) {
                floorKey = "grass";
            }
            else if (tileSetting == TileSetting.Forest) {
                floorKey = "grass-dark";
            }
            else if (tileSetting == TileSetting.Desert) {
                floorKey = "desert";
            }
            else if (tileSetting == TileSetting.Cave) {
                floorKey = "cave-floor";
            }

            // Grass and Forest share the same wall template and differ only in floor.
            if (tileSetting == TileSetting.Grass) {
                wallKey = "grass-tree";
            }
            else if (tileSetting == TileSetting.Forest) {
                wallKey = "grass-tree";
            }
            else if (tileSetting == TileSetting.Desert) {
                wallKey = "desert-mountain";
            }
            else if (tileSetting == TileSetting.Cave) {
                wallKey = "cave-wall";
            }

            tile = new Tile(tileSetting, blockedSides, tileTexture);

            // Cells is indexed [x][y], so each pass of the inner loop fills row y across all x.
            for (int y = 0; y < Tile.NUM_CELLS; y++) {
                for (int x = 0; x < Tile.NUM_CELLS; x++) {
                    if (IsCorner(x, y)) {
                        cellKey = wallKey;
                    }
                    else if (IsBlockedSide(x, y, blockedSides)) {
                        cellKey = wallKey;
                    }
                    else {
                        cellKey = floorKey;
                    }

                    // Each cell is built with Copy from its template, then given its owning tile
                    // and grid position. PathFinder and CharacterMover read Tile, X and Y to step
                    // and compare across tile edges.
                    tile.Cells[x][y] = repositoryManager.CellRepository.GetContent(cellKey).Copy();
                    tile.Cells[x][y].Tile = tile;
                    tile.Cells[x][y].X = x;
                    tile.Cells[x][y].Y = y;
                }
            }

            return tile;
        }

        /// <summary>
        /// The victory tile uses the Grass setting and no blocked sides, so every edge is open
        /// except at the corners, and its centre cell uses the circle template.
        /// </summary>
        public Tile CreateVictoryTile() {
            Texture2D tileTexture = repositoryManager.TextureRepository.GetContent("textures-outline-tile");
            Tile tile = new Tile(TileSetting.Grass, new bool[] { false, false, false, false }, tileTexture);
            string floorKey = "win-floor";
            string wallKey = "win-wall";
            string circleKey = "win-circle";
            string cellKey = "";


            // The fill order is the same as in CreateTile, with the centre check in place of the
            // blocked sides.
            for (int y = 0; y < Tile.NUM_CELLS; y++) {
                for (int x = 0; x < Tile.NUM_CELLS; x++) {
                    if (IsCorner(x, y)) {
                        cellKey = wallKey;
                    }
                    else if (IsCenter(x, y)) {
                        cellKey = circleKey;
                    }
                    else {
                        cellKey = floorKey;
                    }

                    tile.Cells[x][y] = repositoryManager.CellRepository.GetContent(cellKey).Copy();
                    tile.Cells[x][y].Tile = tile;
                    tile.Cells[x][y].X = x;
                    tile.Cells[x][y].Y = y;
                }
            }

            return tile;
        }
    }
}
