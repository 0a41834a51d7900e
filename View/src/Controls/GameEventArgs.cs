/*
 * Event data that carries the GameTime of the Update in which a Button raises OnClick.
 */
using Microsoft.Xna.Framework;
using System;

namespace View.Controls {
    public class GameEventArgs : EventArgs {
        public GameTime GameTime { get; }

        public GameEventArgs(GameTime gameTime) {
            GameTime = gameTime;
        }
    }
}
