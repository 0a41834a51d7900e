using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using Logic.Content;
using Data.Game;
using Data.Characters;
using Data.World;
using Logic.World;

namespace Logic.Game.Turn {
    public class TurnPlayer : IGameUpdateable {
        private IRepositoryManager repositoryManager;
        private GameModel model;
        private TimeSpan lastUpdate;
        private Queue<Enemy> enemyQueue;
        private TurnAction currentAction;
        public ExplorationEvent ExplorationEvent { get; set; }

        public TurnPlayer(IRepositoryManager repositoryManager, GameModel model) {
            this.repositoryManager = repositoryManager;
            this.model = model;
            enemyQueue = new Queue<Enemy>();
            lastUpdate = TimeSpan.Zero;
        }

        /// <summary>
        /// True while an action runs or enemies are still waiting their turn.
        /// </summary>
        public bool HasActiveAction() {
            bool result = false;

            if (currentAction != null) {
                result = true;
            }

            if (enemyQueue.Count != 0) {
                result = true;
            }

            return result;
        }

        public void PlayerAction(List<Cell> path, GameTime gameTime) {
            TurnAction turnAction = new TurnAction();

            /* 
             * If path only has 1 cell and that cell has a character, set up the turn action to be an attack
             * Otherwise, set up turn action to be a move
             */
            
            if (path.Count == 1 && path[0].Character != null) {
                turnAction.SetCharacterAttack(ActionType.PlayerAttack, model.Player, path[0].Character);
            }
            else {
                turnAction.SetMoveCharacter(ActionType.MovePlayer, model.Player, path);
            }
            
            // Set current action
            currentAction = turnAction;

            // Update lastUpdate to current times so delays work correctly
            lastUpdate = gameTime.TotalGameTime;
        }

        public void Update(GameTime gameTime) {
            // Actions advance at most once every 0.1 seconds, giving one move step per tick.
            if ((gameTime.TotalGameTime - lastUpdate).TotalSeconds > 0.1) {

                // If no currentAction, dequeue and setup next queued enemy turn if any
                if (currentAction == null) {
                    // A null action from an enemy that has no path skips it on the next tick.
                    Enemy enemy = enemyQueue.Count > 0 ? enemyQueue.Dequeue() : null;
                    
                    if (enemy != null) {
                        EnemyIntelligence enemyIntelligence = new EnemyIntelligence(model, enemy);
                        TurnAction turnAction = enemyIntelligence.GetAction();

                        currentAction = turnAction;
                    }
                }

                // Determine what action to do
                if (currentAction != null) {
                    if (currentAction.Action == ActionType.MovePlayer) {
                        DoPlayerMove();
                    }
                    else if (currentAction.Action == ActionType.MoveEnemy) {
                        DoEnemyMove();
                    }
                    else if (currentAction.Action == ActionType.PlayerAttack) {
                        DoPlayerAttack();
                    }
                    else if (currentAction.Action == ActionType.EnemyAttack) {
                        DoEnemyAttack();
                    }
                }

                lastUpdate = gameTime.TotalGameTime;
            }    
        }

        /// <summary>
        /// Moves one cell per tick; the end-of-turn work runs on the tick the path runs out.
        /// </summary>
        private void DoPlayerMove() {
            CharacterMover mover = new CharacterMover(currentAction.Character);

            /* 
             * If current action has a path of cells to move, move to the next cell and
             * remove it from the path
             */
            if (currentAction.MovePath.Count != 0) {
                Cell moveCell = currentAction.MovePath[0];

                currentAction.MovePath.RemoveAt(0);
                mover.Move(moveCell);
            }

            /*
             * If there are no more cells to move, do end of turn actions
             * - Determine if player is on edge and create tile in that direction if it doesn't already have one
             * - Clear any showing path
             * - Set current action to null
             * - Create and populate an enemy queue for creatures in the current model
             */
            if (currentAction.MovePath.Count == 0) {
                // Check if need to create a tile
                if (model.Player.CurrentCell.IsEdge()) {
                    Explorer explorer = new Explorer(repositoryManager, model);

                    ExplorationEvent = explorer.ExploreEdge(model.Player.CurrentCell);
                }

                // Deselect cell
                CellSelector selector = new CellSelector(model);

                selector.Deselect();

                currentAction = null;

                // Populate enemy queue
                if (!model.Player.CurrentCell.IsVictory) {
                    PopulateEnemyQueueForTurn();
                }

                // Advance turn
                model.Turn++;
            }
        }

        private void DoEnemyMove() {
            Enemy enemy = (Enemy)currentAction.Character;
            CharacterMover mover = new CharacterMover(enemy);

            // An enemy with no step to take (Speed zero) stays where it is.
            if (currentAction.MovePath.Count != 0) {
                Cell nextCell = currentAction.MovePath[0];

                currentAction.MovePath.RemoveAt(0);
                mover.Move(nextCell);
            }

            /* 
             * If current action has no more paths to move, check if enemy can attack, if so set
             * current action to attack, otherwise set current action to null and end enemy's turn
             */
            if (currentAction.MovePath.Count == 0) {
                EnemyIntelligence enemyIntelligence = new EnemyIntelligence(model, enemy);

                if (enemyIntelligence.CanAttack()) {
                    currentAction = new TurnAction();
                    currentAction.SetCharacterAttack(ActionType.EnemyAttack, enemy, model.Player);
                }
                else {
                    currentAction = null;
                }
            }
        }

        private void DoPlayerAttack() {
            CharacterAttacker attacker = new CharacterAttacker(repositoryManager, model);

            attacker.Attack(currentAction.Character, currentAction.Target);
            currentAction = null;

            // Populate enemy queue
            PopulateEnemyQueueForTurn();

            // Advance turn
            model.Turn++;
        }

        /// <summary>
        /// Ends the enemy's action; the turn counter only advances on player actions.
        /// </summary>
        private void DoEnemyAttack() {
            CharacterAttacker attacker = new CharacterAttacker(repositoryManager, model);

            attacker.Attack(currentAction.Character, currentAction.Target);
            currentAction = null;
        }

        /// <summary>
        /// Enemies are queued at this moment, so ones spawned or killed later this turn are not
        /// reflected until the next call.
        /// </summary>
        private void PopulateEnemyQueueForTurn() {
            foreach (Enemy enemy in model.Enemies) {
                enemyQueue.Enqueue(enemy);
            }
        }
    }
}
