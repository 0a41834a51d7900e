/*
 * Resolves one attack. Damage is the attacker's Attack minus the defender's Defence, and a hit
 * roll decides whether health is reduced. Results go to the model's log. A killed enemy is taken
 * off its cell and out of the enemy list, and its experience goes to the attacker.
 */
using System;
using System.Collections.Generic;

using Data.Characters;
using Logic.Content;
using Data.Game;

namespace Logic.World {
    public class CharacterAttacker {
        // attributes
        IRepositoryManager repositoryManager;
        GameModel model;

        public CharacterAttacker(IRepositoryManager repositoryManager, GameModel model) {
            this.repositoryManager = repositoryManager;
            this.model = model;
        }

        public void Attack(ICharacter attacker, ICharacter defender) {
            Random random = new Random();
            int damage = 0;

            // Never below zero: a Defence above the Attack blocks the hit, it does not heal.
            damage = Math.Max(0, attacker.CharacterStatistics.Attack - defender.CharacterStatistics.Defence);

            // The sound plays before the hit roll, so misses are heard too.
            repositoryManager.SoundRepository.GetContent("hit").Play();

            String attackerName = "";
            String defenderName = "";
            String logMessage = "";

            // Any character that is not exactly a Player is cast to Enemy to read its name.
            if (attacker.GetType() == typeof(Player)) {
                attackerName = "Player";
            }
            else {
                attackerName = ((Enemy)attacker).Name;
            }

            if (defender.GetType() == typeof(Player)) {
                defenderName = "Player";
            }
            else {
                defenderName = ((Enemy)defender).Name;
            }

            // NextDouble is in [0, 1), so rolls above 0.15 hit, about 85% of the time. For
            // example, Attack 7 against Defence 3 then deals 4.
            if (random.NextDouble() > 0.15) {
                logMessage = attackerName + " attacks " + defenderName + " for " + damage;
                model.AddLogMessage(logMessage);

                defender.CharacterStatistics.IncrementHealth(-1 * damage);

                // Death is detected only when health reads exactly zero after the change.
                if (defender.CharacterStatistics.Health == 0) {
                    if (defender.GetType() == typeof(Enemy)) {
                        defender.CurrentCell.Character = null;
                        defender.CurrentCell = null;

                        // The victim's Experience is added to both the attacker's experience and
                        // its health.
                        attacker.CharacterStatistics.Experience += defender.CharacterStatistics.Experience;
                        attacker.CharacterStatistics.IncrementHealth(defender.CharacterStatistics.Experience);

                        model.Enemies.Remove((Enemy)defender);
                    }

                    logMessage = defenderName + " dies";
                    model.AddLogMessage(logMessage);
                }
            }
            else {
                logMessage = attackerName + "'s attack misses";
                model.AddLogMessage(logMessage);
            }
        }
    }
}
