/*
 * Finds the shortest walkable route between two cells with a breadth-first search that crosses
 * tile edges in the model's tile grid. Search fills two per-call maps: each cell's distance from
 * the start and the cell it was reached from. FindPath walks the second map back from the end cell
 * to build the route. The result leaves out the start and ends with the end cell. It is empty when
 * start and end are equal, and null when the end is beyond maxDistance or unreachable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Data.Characters;
using Data.Game;
using Data.World;

namespace Logic.World {
    public class PathFinder {
        // attributes
        private GameModel model;
        private Dictionary<Cell, int> searchDistance;
        private Dictionary<Cell, Cell> searchDirection;
        /// <summary>
        /// When false, cells holding an Enemy act as walls, while cells holding any other character
        /// are always allowed.
        /// </summary>
        private bool ignoreCharacters;

        public PathFinder(GameModel model, bool ignoreCharacters) {
            this.model = model;
            this.ignoreCharacters = ignoreCharacters;
        }

        // Finds cell path between start cell and end cell using maximum distance (speed)
        public List<Cell> FindPath(Cell startCell, Cell endCell, int maxDistance) {
            List<Cell> path = null;

            // New maps on each call let one PathFinder serve several searches.
            searchDistance = new Dictionary<Cell, int>();
            searchDirection = new Dictionary<Cell, Cell>();

            // Search for path using Breadth-First Search (BFS) algorithm
            if (Search(startCell, endCell, maxDistance)) {
                path = new List<Cell>();
                Cell p = endCell;

                // Build path in reverse order
                while (!p.Equals(startCell)) {
                    path.Add(p);
                    // Each reached cell maps to the cell it came from, so following the links
                    // always leads back to the start.
                    p = searchDirection[p];
                }

                path.Reverse();  
            }

            return path;
        }

        private bool Search(Cell startCell, Cell endCell, int maxDistance) {
            Queue<Cell> queue = new Queue<Cell>();
            Cell current = null;
            Cell searchCell = null;

            // dx and dy represent the order the surrounding cells will be searched
            int[] dx = { 0, -1, 1, 0 };
            int[] dy = { -1, 0, 0, 1 };

            queue.Enqueue(startCell);
            searchDistance[startCell] = 0;
            searchDirection[startCell] = startCell;

            // Search until end cell found or no more cells to search (no path)
            while (queue.Count != 0) {
                current = queue.Dequeue();

                if (current.Equals(endCell)) {
                    return true;
                }

                // Search 4 surrounding cells 
                for (int i = 0; i < dx.Length; i++) {
                    int currentDx = dx[i];
                    int currentDy = dy[i];

                    searchCell = GetCell(current, currentDx, currentDy);

                    // A cell is enqueued only once, when first seen, and only if its distance
                    // stays within maxDistance. With maxDistance 1, only the four neighbours of
                    // the start can be found.
                    if (searchCell != null && !searchDistance.ContainsKey(searchCell) && searchDistance[current] + 1 <= maxDistance) {
                        queue.Enqueue(searchCell);
                        searchDistance[searchCell] = searchDistance[current] + 1;
                        searchDirection[searchCell] = current;
                    }
                } 
            }

            return false;
        }

        private Cell GetCell(Cell current, int dx, int dy) {
            Tile searchTile = current.Tile;
            Cell searchCell = null;

            int nx = current.X + dx;
            int ny = current.Y + dy;

            // Check if searching outside bounds of tile
            if (nx < 0) {
                searchTile = model.GetTile(current.Tile.X - 1, current.Tile.Y);
                nx += Tile.NUM_CELLS;
            } 
            else if (nx >= Tile.NUM_CELLS) {
                searchTile = model.GetTile(current.Tile.X + 1, current.Tile.Y);
                nx -= Tile.NUM_CELLS;
            }
            else if (ny < 0) {
                searchTile = model.GetTile(current.Tile.X, current.Tile.Y - 1);
                ny += Tile.NUM_CELLS;
            }
            else if (ny >= Tile.NUM_CELLS) {
                searchTile = model.GetTile(current.Tile.X, current.Tile.Y + 1);
                ny -= Tile.NUM_CELLS;
            }

            if (searchTile != null) {
                searchCell = searchTile.Cells[nx][ny];

                if (!searchCell.IsPassable) {
                    return null;
                }

                if (searchCell.Character != null && !ignoreCharacters && searchCell.Character.GetType() == typeof(Enemy)) {
                    return null;
                }
            }

            return searchCell;
        }
    }
}
