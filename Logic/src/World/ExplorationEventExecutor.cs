/*
 * Rolls an exploration event against its Chance. On success it applies HealthChange to the player,
 * logs the amount and returns the event text. On failure it returns an empty string.
 */
using System;

using Data.World;
using Data.Game;

namespace Logic.World {
    public class ExplorationEventExecutor {
        // attributes
        private GameModel model;

        public ExplorationEventExecutor(GameModel model) {
            this.model = model;
        }

        // Attempts to execute given event. Returns event text if executed.
        public string ExecuteEvent(ExplorationEvent explorationEvent) {
            string text = "";
            Random random = new Random();

            // With Chance 0.25, rolls from 0 up to 0.25 fire, and a Chance of 1 always fires. A
            // HealthChange of zero is logged as a heal.
            if (random.NextDouble() <= explorationEvent.Chance) {
                model.Player.CharacterStatistics.IncrementHealth(explorationEvent.HealthChange);
                text = explorationEvent.Text;

                if (explorationEvent.HealthChange < 0) {
                    model.AddLogMessage("Event causes " + (explorationEvent.HealthChange * -1) + " damage");
                }
                else {
                    model.AddLogMessage("Event heals " + (explorationEvent.HealthChange) + " damage");
                }
            }

            return text;
        }
    }
}
