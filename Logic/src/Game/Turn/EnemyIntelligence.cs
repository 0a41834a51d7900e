/*
 * Chooses one enemy's turn. When the player is directly adjacent it returns an attack. Otherwise
 * it returns a move of up to Speed steps along a path toward the player, or null when no path of
 * at most 20 steps exists. TurnPlayer then carries out the returned action one step per update.
 */
using System;
using System.Collections.Generic;

using Data.Game;
using Data.Characters;
using Data.World;
using Logic.World;

namespace Logic.Game.Turn {
    public class EnemyIntelligence {
        // attributes
        private GameModel model;
        private Enemy enemy;

        public EnemyIntelligence(GameModel model, Enemy enemy) {
            this.model = model;
            this.enemy = enemy;
        }

        public TurnAction GetAction() {
            if(CanAttack()) {
                TurnAction turnAction = new TurnAction();

                turnAction.SetCharacterAttack(ActionType.EnemyAttack, enemy, model.Player);

                return turnAction;
            }

            // Passing false makes other enemies block the route, so the enemy walks around them,
            // while the player's cell stays reachable.
            PathFinder pathFinder = new PathFinder(model, false);
            List<Cell> path = pathFinder.FindPath(enemy.CurrentCell, model.Player.CurrentCell, 20);
            if (path != null) {
                List<Cell> usePath = new List<Cell>();

                // Takes at most Speed cells from the front of the path. For example, Speed 2 with
                // path [A, B, player] gives [A, B], and path [A, player] gives only [A].
                for (int i = 0; i < enemy.CharacterStatistics.Speed; i++) {
                    if (path.Count > 0) {
                        Cell nextCell = path[0];
                        path.RemoveAt(0);

                        // Do not move to player cell
                        if (!nextCell.Equals(model.Player.CurrentCell)) {
                            usePath.Add(nextCell);
                        }
                    }
                }

                TurnAction turnAction = new TurnAction();

                turnAction.SetMoveCharacter(ActionType.MoveEnemy, enemy, usePath);

                return turnAction;
            }

            return null;
        }

        public bool CanAttack() {
            PathFinder pathFinder = new PathFinder(model, true);
            // With a limit of 1, only the four neighbours of the enemy can be reached, so any path
            // found has exactly one cell.
            List<Cell> path = pathFinder.FindPath(enemy.CurrentCell, model.Player.CurrentCell, 1);
            
            // Can attack if path only have 1 cell, meaning it is directly adjacent
            if (path != null && path.Count == 1) {
                return true;
            }

            return false;
        }
    }
}
