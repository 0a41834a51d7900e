using System;
using System.Linq;

using Logic.Content;
using Data.Game;
using Data.World;
using Data.Characters;

namespace Logic.World {
    public class Explorer {
        private IRepositoryManager repositoryManager;
        private GameModel model;

        public Explorer(IRepositoryManager repositoryManager, GameModel model) {
            this.repositoryManager = repositoryManager;
            this.model = model;
        }

        // Creates a tile in the direction of the given cell if it is on the edge of a tile
        public ExplorationEvent ExploreEdge(Cell cell) {
            ExplorationEvent explorationEvent = null;

            int tx = cell.Tile.X;
            int ty = cell.Tile.Y;

            // Checks run in order, so a corner cell is treated as its left or right edge.
            if (cell.X == 0) {
                tx--;
            }
            else if (cell.X == Tile.NUM_CELLS - 1) {
                tx++;
            }
            else if (cell.Y == 0) {
                ty--;
            }
            else if (cell.Y == Tile.NUM_CELLS - 1) {
                ty++;
            }

            // Create a tile if there is not one to the current edge
            if (model.GetTile(tx, ty) == null) {
                TileFactory factory = new TileFactory(repositoryManager, model);

                if (IsReadyForVictoryTile()) {
                    Tile newTile = factory.CreateVictoryTile();

                    newTile.X = tx;
                    newTile.Y = ty;

                    // Add tile to model
                    model.AddTile(tx, ty, newTile);
                }
                else {
                    // Factory returns null when the cell is not on a side; the code below relies
                    // on edge cells only.
                    Tile newTile = factory.Create(cell, tx, ty);
                    newTile.X = tx;
                    newTile.Y = ty;
                    
                    // Add tile to model
                    model.AddTile(tx, ty, newTile);

                    Enemy enemy = RandomlyCreateEnemy();

                    if (enemy != null) {
                        model.Enemies.Add(enemy);

                        // Move enemy to new location in center of tile
                        CharacterMover mover = new CharacterMover(enemy);
                        // Cell [2][2] is taken as the tile centre, which holds only if NUM_CELLS
                        // is 5.
                        mover.Move(newTile.Cells[2][2]);
                    }

                    // Determine if there is an event
                    explorationEvent = GetPossibleEvent(newTile.TileSetting);
                }

                return explorationEvent;
            }

            return null;
        }

        // 67% chance of generating a possible event for setting of tile
        private ExplorationEvent GetPossibleEvent(TileSetting tileSetting) {
            ExplorationEvent explorationEvent = null;
            Random random = new Random();
            int index = -1;

            if (random.NextDouble() > 0.33) {
                var events = repositoryManager.ExplorationEventRepository.GetContentEnumerable(tileSetting.ToString()).ToArray();

                if (events.Length > 0) {
                    index = random.Next(events.Length);
                    explorationEvent = events[index].Key;
                }
            }

            return explorationEvent;
        }

        // 65% chance of randomly creating an enemy from enemy repository
        private Enemy RandomlyCreateEnemy() {
            IContentRepository<Enemy> enemyRepository = repositoryManager.EnemyRepository;
            Random random = new Random();
            Enemy enemy = null;
            int index = -1;

            if (random.NextDouble() > 0.35) {
                var enemies = enemyRepository.GetContentEnumerable("").ToArray();

                if (enemies.Length > 0) {
                    index = random.Next(enemies.Length);
                    enemy = enemies[index].Key.Copy();
                }
            }

            return enemy;
        }

        // Checks model to see if ready for victory tile
        private bool IsReadyForVictoryTile() {
            int numTiles = model.NumTiles;
            bool ready = false;
            Random random = new Random();

            double chance = 0.0;

            if (numTiles < 10) {
                chance = -1.0;
            }
            else if (numTiles < 20) {
                chance = 0.1;
            }
            else if (numTiles < 25) {
                chance = 0.2;
            }
            else if (numTiles < 30) {
                chance = 0.3;
            }
            else {
                chance = 0.4;
            }

            if (random.NextDouble() < chance) {
                ready = true;
            }

            return ready;
        }
    }
}
