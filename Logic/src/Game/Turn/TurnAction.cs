/*
 * Holds one pending turn step: an ActionType plus either the moving character and its remaining
 * path, or the attacker and its target. TurnPlayer consumes MovePath one cell per update.
 */
using System;
using System.Collections.Generic;

using Data.World;
using Data.Characters;

namespace Logic.Game.Turn
{
    public class TurnAction
    {
        public ActionType Action { get; set; }

        private List<Cell> movePath;
        private ICharacter character;
        private ICharacter target;

        public TurnAction() {
            this.Action = ActionType.None;

            movePath = null;
            character = null;
        }

        public ICharacter Character {
            get {
                return character;
            }
        }

        public ICharacter Target {
            get {
                return target;
            }
        }

        public List<Cell> MovePath {
            get {
                return movePath;
            }
        }

        public void SetMoveCharacter(ActionType action, ICharacter character, List<Cell> movePath) {
            this.Action = action;

            this.character = character;

            // The path is copied into a new list, so removing cells while moving leaves the
            // caller's list, such as one returned by PathFinder, untouched.
            this.movePath = new List<Cell>();
            this.movePath.AddRange(movePath);
        }

        public void SetCharacterAttack(ActionType action, ICharacter character, ICharacter target) {
            this.Action = action;

            this.character = character;
            this.target = target;
        }
    }
}
