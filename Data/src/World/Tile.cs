/*
 * A 5x5 block of cells with a setting and four blockable sides, forming one entry of GameModel's
 * tile grid. Draw lays down every cell's ground first, then the tile outline, then every cell's
 * character and overlays, so sprites that reach into neighbouring cells stay on top. Update and
 * Save walk the same grid row by row.
 */
using Data.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;

namespace Data.World
{
    public enum TileSide
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    public enum TileSetting
    {
        Grass,
        Cave,
        Desert,
        Forest,
    }

    public class Tile : IGameDrawable, IGameUpdateable, ISaveable
    {
        /// <summary>
        /// The number of cells per side; Cell.IsEdge and Cell.GetSide use it to find the last
        /// index, 4.
        /// </summary>
        public static readonly int NUM_CELLS = 5;
        private TileSetting tileSetting;
        private Cell[][] cells;

        /// <summary>
        /// Indexed by (int)TileSide: Top 0, Bottom 1, Left 2, Right 3. Save reads indices 0 to 3,
        /// so the array needs at least four entries.
        /// </summary>
        private bool[] sidesBlocked;

        public Texture2D OutlineTexture { get; set; }

        /// <summary>
        /// These are tile-grid coordinates, which GameModel.AddTile assigns when it stores the
        /// tile.
        /// </summary>
        public int X { get; set; }
        public int Y { get; set; }

        public Tile(TileSetting tileSetting, bool[] sidesBlocked, Texture2D outlineTexture)
        {
            // Only the arrays are allocated. Every Cell starts null and must be filled through
            // Cells before Draw, Update or Save, which use all 25.
            this.cells = new Cell[NUM_CELLS][];
            for (int x = 0; x < NUM_CELLS; x++)
            {
                this.cells[x] = new Cell[NUM_CELLS];
            }
            X = 0;
            Y = 0;
            OutlineTexture = outlineTexture;


            this.tileSetting = tileSetting;
            this.sidesBlocked = sidesBlocked;
        }

        public TileSetting TileSetting
        {
            get
            {
                return tileSetting;
            }
        }

        public Cell[][] Cells
        {
            get
            {
                return cells;
            }
        }

        public bool IsSideBlocked(TileSide side)
        {
            return sidesBlocked[(int)side];
        }

        public void Draw(SpriteBatch spriteBatch, int x, int y, int cellWidth)
        {
            int currentX = 0;
            int currentY = 0;
            for (int i = 0; i < NUM_CELLS; i++)
            {
                for (int j = 0; j < NUM_CELLS; j++)
                {
                    // Cells are indexed [column][row], and j is the column. Example: with
                    // cellWidth 32, j 2 and i 1 draw at (x + 64, y + 32).
                    Cell cell = Cells[j][i];
                    currentX = x + j * cellWidth;
                    currentY = y + i * cellWidth;
                    cell.Draw(1, spriteBatch, currentX, currentY, cellWidth);
                }
            }
            // The outline covers the whole square, NUM_CELLS * cellWidth pixels on each side, and
            // sits above the ground but below the characters.
            spriteBatch.Draw(OutlineTexture, new Rectangle(x, y, NUM_CELLS * cellWidth, NUM_CELLS * cellWidth), Color.White);
            for (int i = 0; i < NUM_CELLS; i++)
            {
                for (int j = 0; j < NUM_CELLS; j++)
                {
                    Cell cell = Cells[j][i];
                    currentX = x + j * cellWidth;
                    currentY = y + i * cellWidth;
                    cell.Draw(2, spriteBatch, currentX, currentY, cellWidth);
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < NUM_CELLS; i++)
            {
                for (int j = 0; j < NUM_CELLS; j++)
                {
                    Cell cell = Cells[j][i];
                    cell.Update(gameTime);
                }
            }
        }

        public void Save(StreamWriter writer)
        {
            // Writes the header, the four side flags, then all 25 cells row by row; the Blocked
            // values come from bool.ToString, so they read True or False.
            writer.WriteLine("<Tile X=\"" + this.X + "\" Y=\"" + this.Y + "\" TileSetting=\"" + this.TileSetting.ToString() + "\">");
            writer.WriteLine("<Sides>");
            writer.WriteLine("<Side Index=\"" + 0 + "\" Blocked=\"" + sidesBlocked[0].ToString() + "\" />");
            writer.WriteLine("<Side Index=\"" + 1 + "\" Blocked=\"" + sidesBlocked[1].ToString() + "\" />");
            writer.WriteLine("<Side Index=\"" + 2 + "\" Blocked=\"" + sidesBlocked[2].ToString() + "\" />");
            writer.WriteLine("<Side Index=\"" + 3 + "\" Blocked=\"" + sidesBlocked[3].ToString() + "\" />");
            writer.WriteLine("</Sides>");
            writer.WriteLine("<Cells>");
            for (int i = 0; i < NUM_CELLS; i++)
            {
                for (int j = 0; j < NUM_CELLS; j++)
                {
                    cells[j][i].Save(writer);
                }
            }
            writer.WriteLine("</Cells>");
            writer.WriteLine("</Tile>");
        }
    }
}
