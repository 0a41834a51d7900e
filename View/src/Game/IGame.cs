/*
 * Services that screens, dialogs and controls read from the running game: the sprite batch,
 * resolution, model, content repositories, active screen, input gating and music.
 */
using Data.Game;
using Logic.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using View.Screens;

namespace View.Game {
    public interface IGame {
        SpriteBatch SpriteBatch { get; }
        IResolution Resolution { get; }
        GameModel Model { get; set; }
        IRepositoryManager RepositoryManager { get; }
        IScreen ActiveScreen { get; }

        void SetActiveScreen(ScreenTypes screen);
        /// <summary>
        /// Dialogs call this on every Update with the first touch, or a default one, before they
        /// act on any input.
        /// </summary>
        bool CanProcessInput(GameTime gameTime, TouchLocation touch);
        void SetLastInputTime(GameTime gameTime);
        void Exit();
        void StopSong();
        void PlaySong(Song song);
    }
}
