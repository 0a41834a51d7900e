/*
 * Drives the game's screens the way a player does, through GameFixture taps in virtual coordinates
 * and timed updates. Each test then checks which screen is active, the model it leaves and the
 * media player state. The fixture's game and active screen carry over from test to test, so each
 * test sets its own starting point with fixture.Play or SetActiveScreen. A Run after a tap gives
 * the screen frames to react before the assertions.
 */
using System.IO.IsolatedStorage;
using Data.Game;
using Data.World;
using Logic.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using View.Screens;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// The screens as a player uses them: taps on buttons and cells of the landscape layout.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests
    {
        /// <summary>
        /// Button centres in the landscape layout's virtual coordinates.
        /// </summary>
        private static readonly Point newGameButton = new Point(640, 375);
        private static readonly Point continueButton = new Point(640, 475);
        private static readonly Point mapButton = new Point(901, 472);
        private static readonly Point pauseButton = new Point(1147, 472);
        private GameFixture fixture;

        public ScreenTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartShowsTheMenuWithTheContentLoadedAndTheTitleSongPlaying()
        {
            // The fixture records the first screen and song right after start, since later tests
            // change both.
            Assert.IsType<MenuScreen>(fixture.ScreenAtStart);
            Assert.Equal(MediaState.Playing, fixture.SongAtStart);
            Assert.NotNull(fixture.Game.RepositoryManager.CellRepository.GetContent("grass"));
        }

        [Fact]
        public void NewGameShowsOneGrassTileWithThePlayerInItsCentre()
        {
            fixture.Game.SetActiveScreen(ScreenTypes.Menu);
            // The title song is started again so that its stopping on New Game can be seen.
            fixture.Game.PlaySong(fixture.Game.RepositoryManager.SongRepository.GetContent("title"));

            fixture.Tap(newGameButton);
            fixture.Run(0.5);

            GameModel model = fixture.Game.Model;
            Assert.IsType<GameScreen>(fixture.Game.ActiveScreen);
            Assert.Equal(1, model.NumTiles);
            Assert.Equal(TileSetting.Grass, model.GetTile(0, 0).TileSetting);
            // The player starts on the centre cell 2,2 of the first tile.
            Assert.Same(model.GetTile(0, 0).Cells[2][2], model.Player.CurrentCell);
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
        }

        [Fact]
        public void ContinueWithNothingSavedStaysOnTheMenu()
        {
            // Emptying the save slot leaves Continue nothing to load.
            IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("game.save");
            GameModel model = fixture.Play();
            fixture.Game.SetActiveScreen(ScreenTypes.Menu);

            fixture.Tap(continueButton);
            fixture.Run(0.5);

            Assert.IsType<MenuScreen>(fixture.Game.ActiveScreen);
            // The model from Play is still in place, so Continue did not swap it.
            Assert.Same(model, fixture.Game.Model);
        }

        [Fact]
        public void PauseResumesOrSavesAndContinueBringsTheSavedGameBack()
        {
            GameModel model = fixture.Play();
            // Turn 7 marks this game so the one restored later can be recognised.
            model.Turn = 7;

            fixture.Tap(pauseButton);
            fixture.Run(0.5);
            Assert.IsType<PauseScreen>(fixture.Game.ActiveScreen);
            // This pause-screen point goes back to the game screen.
            fixture.Tap(new Point(640, 375));
            fixture.Run(0.5);
            Assert.IsType<GameScreen>(fixture.Game.ActiveScreen);

            fixture.Tap(pauseButton);
            fixture.Run(0.5);
            // These two pause-screen taps lead to the menu with the title song playing again.
            fixture.Tap(new Point(640, 475));
            fixture.Run(0.5);
            fixture.Tap(new Point(640, 575));
            fixture.Run(0.5);
            Assert.IsType<MenuScreen>(fixture.Game.ActiveScreen);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            fixture.Tap(continueButton);
            fixture.Run(0.5);
            Assert.IsType<GameScreen>(fixture.Game.ActiveScreen);
            // A different object with the same turn shows that Continue loaded the game from the
            // save slot.
            Assert.NotSame(model, fixture.Game.Model);
            Assert.Equal(7, fixture.Game.Model.Turn);
        }

        [Fact]
        public void ATapMarksACellAndThePathAndASecondTapWalksIt()
        {
            GameModel model = fixture.Play();
            Tile tile = model.GetTile(0, 0);

            fixture.Tap(GameFixture.CellPoint(2, 4));
            Assert.True(tile.Cells[2][4].IsSelected);
            // Cell 2,4 lies two steps below the player, and the path lists its cells from the
            // player outwards.
            Assert.Equal(new[] { tile.Cells[2][3], tile.Cells[2][4] }, model.HighlightedCells);

            // A touch held on a cell marks it and is not taken again as the tap that walks.
            fixture.Tap(GameFixture.CellPoint(2, 3), 0.6);
            Assert.Same(tile.Cells[2][2], model.Player.CurrentCell);
            // Cell 2,3 is marked now, so this tap walks there; the extra Run gives the move time.
            fixture.Tap(GameFixture.CellPoint(2, 3));
            fixture.Run(0.3);
            Assert.Same(tile.Cells[2][3], model.Player.CurrentCell);
            // The turn counts one per action: 2 after the walk, 3 after passing below.
            Assert.Equal(2, model.Turn);

            // The player's own cell, tapped twice, passes the turn.
            fixture.Tap(GameFixture.CellPoint(2, 3));
            fixture.Tap(GameFixture.CellPoint(2, 3));
            fixture.Run(0.3);
            Assert.Same(tile.Cells[2][3], model.Player.CurrentCell);
            Assert.Equal(3, model.Turn);
        }

        [Fact]
        public void DeathShowsTheLoseScreenAndTheVictoryCircleTheWinScreen()
        {
            GameModel model = fixture.Play();
            // Zero health is enough for the next screen update to switch to the lose screen.
            model.Player.CharacterStatistics.Health = 0;
            fixture.Run(0.05);
            Assert.IsType<LoseScreen>(fixture.Game.ActiveScreen);

            model = fixture.Play();
            Tile victory = new TileFactory(fixture.Game.RepositoryManager, model).CreateVictoryTile();
            model.AddTile(1, 0, victory);
            // Standing on the victory tile's centre cell makes the next update switch to the win
            // screen.
            new CharacterMover(model.Player).Move(victory.Cells[2][2]);
            fixture.Run(0.05);
            Assert.IsType<WinScreen>(fixture.Game.ActiveScreen);
        }

        [Fact]
        public void TheMiniMapTakesTheInputUntilBackToGameClosesIt()
        {
            GameModel model = fixture.Play();

            fixture.Tap(mapButton);
            fixture.Run(0.5);
            fixture.Tap(GameFixture.CellPoint(2, 1));
            // With the map open, a tap on a cell selects nothing.
            Assert.Empty(model.HighlightedCells);

            // The map's Back to game button in the landscape layout.
            fixture.Tap(new Point(640, 608));
            fixture.Run(0.5);
            fixture.Tap(GameFixture.CellPoint(2, 1));
            Assert.True(model.GetTile(0, 0).Cells[2][1].IsSelected);
        }

        [Fact]
        public void APortraitWindowLaysTheScreensAndTheOpenDialogOutUpright()
        {
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)fixture.Game.Services.GetService(typeof(IGraphicsDeviceManager));
            fixture.Play();
            // The map stays open so that the resize also has to lay out an open dialog.
            fixture.Tap(mapButton);
            fixture.Run(0.5);
            try
            {
                Resize(graphics, 768, 1280);
                Assert.Equal(new Point(768, 1280), new Point(fixture.Game.Resolution.Width, fixture.Game.Resolution.Height));

                // Back to game, then Pause, where the portrait layout puts them.
                fixture.Tap(new Point(384, 864));
                fixture.Run(0.5);
                fixture.Tap(new Point(571, 1240));
                fixture.Run(0.5);
                Assert.IsType<PauseScreen>(fixture.Game.ActiveScreen);
            }
            finally
            {
                // The finally puts the window back to landscape for later tests; an 800 by 480
                // window gives the 1280 by 768 virtual screen, both 5:3.
                Resize(graphics, 800, 480);
            }
            Assert.Equal(new Point(1280, 768), new Point(fixture.Game.Resolution.Width, fixture.Game.Resolution.Height));
        }

        [Fact]
        public void QuitOnTheMenuEndsTheGame()
        {
            bool exiting = false;
            // The activity is created through OnCreate before Quit is tapped.
            new LaunchedActivity().Launch();
            fixture.Game.Exiting += (s, e) => exiting = true;
            fixture.Game.SetActiveScreen(ScreenTypes.Menu);

            fixture.Tap(new Point(640, 575));
            fixture.Run(0.5);
            // After the screen's own updates, one frame of the whole game is run before Exiting is
            // checked.
            fixture.Game.RunOneFrame();

            Assert.True(exiting);
        }

        private void Resize(GraphicsDeviceManager graphics, int width, int height)
        {
            // Leaving full screen lets the preferred back buffer size become the window size once
            // ApplyChanges runs.
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = width;
            graphics.PreferredBackBufferHeight = height;
            graphics.ApplyChanges();
            // One game frame lets the game pick up the new size before the next tap is placed.
            fixture.Game.RunOneFrame();
        }

        /// <summary>
        /// The running activity, as Android creates it before the game.
        /// </summary>
        private class LaunchedActivity : AndroidGameActivity
        {
            public void Launch()
            {
                // OnCreate is protected, so this wrapper calls it, with no saved state.
                OnCreate(null);
            }
        }
    }
}
