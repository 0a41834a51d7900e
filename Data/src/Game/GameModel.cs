/*
 * Central game state: a sparse grid of tiles keyed by tile coordinates, the player, enemies, turn
 * counter, a short message log, and the current selection and highlight. Save writes the turn,
 * every tile with its cells, then the log. Player and Enemies are not written separately; a
 * character appears in the output only through the Cell that holds it.
 */
using Data.Characters;
using Data.World;
using System.Collections.Generic;
using System.IO;
using System.Security;

namespace Data.Game
{
    public class GameModel : ISaveable
    {
        /// <summary>
        /// The outer key is tile X and the inner key is tile Y; a missing entry means there is no
        /// tile there.
        /// </summary>
        private Dictionary<int, Dictionary<int, Tile>> tiles;
        private int numTiles;

        public Player Player { get; set; }
        public List<Enemy> Enemies { get; }
        public int Turn { get; set; }

        public List<string> Log { get; }
        public Cell SelectedCell { get; set; }
        public List<Cell> HighlightedCells { get; set; }

        public GameModel()
        {
            tiles = new Dictionary<int, Dictionary<int, Tile>>();
            Enemies = new List<Enemy>();
            Turn = 1;
            Log = new List<string>();
            Player = null;
            SelectedCell = null;
            HighlightedCells = new List<Cell>();
            numTiles = 0;
        }

        /// <summary>
        /// Returns null when no tile exists at (x, y), including coordinates that were never added.
        /// </summary>
        public Tile GetTile(int x, int y)
        {
            Tile tile = null;
            if (tiles.ContainsKey(x) && tiles[x].ContainsKey(y))
            {
                tile = tiles[x][y];
            }
            return tile;
        }

        /// <summary>
        /// The first tile added at a coordinate wins. A later tile for the same (x, y) is ignored:
        /// its X and Y are left unset and numTiles is not counted again.
        /// </summary>
        public void AddTile(int x, int y, Tile tile)
        {
            if (!tiles.ContainsKey(x))
            {
                tiles.Add(x, new Dictionary<int, Tile>());
            }
            if (!tiles[x].ContainsKey(y))
            {
                tiles[x].Add(y, tile);
                tile.X = x;
                tile.Y = y;
                numTiles++;
            }
        }

        public Dictionary<int, Dictionary<int, Tile>> Tiles
        {
            get
            {
                return tiles;
            }
        }

        public int NumTiles
        {
            get
            {
                return numTiles;
            }
        }

        /// <summary>
        /// The newest message goes to index 0 and only five are kept; the sixth insert removes the
        /// entry at index 5, which is the oldest.
        /// </summary>
        public void AddLogMessage(string message)
        {
            int maxSize = 5;
            Log.Insert(0, message);
            if (Log.Count > maxSize)
            {
                Log.RemoveAt(maxSize);
            }
        }

        public void Save(StreamWriter writer)
        {
            writer.WriteLine("<GameModel Turn=\"" + Turn + "\">");
            writer.WriteLine("<Tiles>");
            foreach (KeyValuePair<int, Dictionary<int, Tile>> kvp1 in this.tiles)
            {
                foreach (KeyValuePair<int, Tile> kvp2 in kvp1.Value)
                {
                    kvp2.Value.Save(writer);
                }
            }
            writer.WriteLine("</Tiles>");
            writer.WriteLine("<Log>");
            // Writes the log oldest first, the reverse of the in-memory order.
            // SecurityElement.Escape keeps quotes and angle brackets in a message from breaking
            // the attribute.
            for (int i = Log.Count - 1; i >= 0; i--)
            {
                writer.WriteLine("<text message=\"" + SecurityElement.Escape(Log[i]) + "\" />");
            }
            writer.WriteLine("</Log>");
            writer.WriteLine("</GameModel>");
        }
    }
}
