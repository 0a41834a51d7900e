using System;
using System.Reflection;
using Data.Characters;
using Data.Game;
using Data.World;
using Logic.Game.Model;
using Logic.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using MobileDungeonCrawler;
using View.Screens;
using Xunit;

// One game window for the whole run: MonoGame tests never run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Logic.Tests
{
    /// <summary>
    /// The program's own game, started for one frame as the program starts it; tests then drive
    /// its screens on a clock of their own, with touches given in virtual coordinates.
    /// </summary>
    public class GameFixture
    {
        private static readonly MethodInfo addEvent = typeof(TouchPanelState).GetMethod("AddEvent",
            BindingFlags.Instance | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);
        private static readonly TimeSpan frame = TimeSpan.FromSeconds(0.05);
        private TimeSpan clock = TimeSpan.FromHours(1);

        public MyGame Game { get; }
        public IScreen ScreenAtStart { get; }
        public MediaState SongAtStart { get; }

        public GameFixture()
        {
            Game = new MyGame();
            Game.RunOneFrame();
            ScreenAtStart = Game.ActiveScreen;
            SongAtStart = MediaPlayer.State;
        }

        public GameTime Now
        {
            get { return new GameTime(clock, frame); }
        }

        /// <summary>
        /// Updates the active screen, or what is given, for the given time in frames of 50 ms.
        /// </summary>
        public void Run(double seconds, Action<GameTime> update = null)
        {
            for (int i = 0; i < (int)Math.Round(seconds / frame.TotalSeconds); i++)
            {
                clock += frame;
                (update ?? Game.ActiveScreen.Update)(Now);
            }
        }

        /// <summary>
        /// Touches a point of the virtual screen for the given time, lets go, and waits out the
        /// input delay.
        /// </summary>
        public void Tap(Point point, double hold = 0.05)
        {
            Vector2 position = Vector2.Transform(point.ToVector2(), Game.Resolution.GetTransformationMatrix())
                + new Vector2(Game.Resolution.Viewport.X, Game.Resolution.Viewport.Y);
            addEvent.Invoke(TouchPanel.GetState(Game.Window), new object[] { 0, TouchLocationState.Pressed, position });
            Run(hold);
            addEvent.Invoke(TouchPanel.GetState(Game.Window), new object[] { 0, TouchLocationState.Released, position });
            Run(0.3);
        }

        /// <summary>
        /// A new game as New Game makes it, shown on the game screen.
        /// </summary>
        public GameModel Play()
        {
            Game.Model = new GameModelFactory(Game.RepositoryManager).Create();
            Game.SetActiveScreen(ScreenTypes.Game);
            Run(0.05);
            return Game.Model;
        }

        /// <summary>
        /// Puts a copy of a repository enemy on a cell, as Explorer does.
        /// </summary>
        public Enemy Place(GameModel model, string name, Cell cell)
        {
            Enemy enemy = Game.RepositoryManager.EnemyRepository.GetContent(name).Copy();
            model.Enemies.Add(enemy);
            new CharacterMover(enemy).Move(cell);
            return enemy;
        }

        /// <summary>
        /// The centre of a cell of the player's tile on the game screen's landscape map.
        /// </summary>
        public static Point CellPoint(int x, int y)
        {
            return new Point(255 + x * 51 + 25, 255 + y * 51 + 25);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
