using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Logic.Content;
using View.Screens;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using View.Game;
using Data.Game;
using Microsoft.Xna.Framework.Media;

namespace MobileDungeonCrawler
{
    //controller class
    public class MyGame : Game, IGame
    {
        //instance variables
        private IRepositoryManager repositoryManager;
        /// <summary>
        /// Stays null until LoadContent, so resize and orientation events arriving earlier are
        /// ignored by ChangeResolution.
        /// </summary>
        private IResolution resolution;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Null until LoadContent; SetActiveScreen before then throws.
        /// </summary>
        private Dictionary<ScreenTypes, IScreen> screens;
        private IScreen activeScreen;
        private TimeSpan lastInputTime;
        /// <summary>
        /// Starts at -1 so the first touch is never taken for the previous one.
        /// </summary>
        private int lastTouchID;

        //property for the game model
        public GameModel Model { get; set; }

        //sprite batch property
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        //active screen property
        public IScreen ActiveScreen
        {
            get { return activeScreen; }
        }

        //resolution getter
        public IResolution Resolution
        {
            get { return resolution; }
        }

        //repository manager getter
        public IRepositoryManager RepositoryManager
        {
            get { return repositoryManager; }
        }

        //constructor
        public MyGame()
        {
            //apply dimentions
            graphics = new GraphicsDeviceManager( this );
            Content.RootDirectory = "Content";
            graphics.IsFullScreen = true;
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft
                | DisplayOrientation.LandscapeRight
                | DisplayOrientation.Portrait
                | DisplayOrientation.PortraitDown;
            // Applies full screen and every orientation at once, before any event handler is
            // attached.
            graphics.ApplyChanges();

            //set start reference
            lastTouchID = -1;

            //events
            Window.OrientationChanged += Window_OrientationChanged;
            Window.ClientSizeChanged += Window_ClientSizeChanged;
        }
        //event for window resizing
        void Window_ClientSizeChanged ( object sender, System.EventArgs e )
        {
            ChangeResolution();
        }

        //event for screen reorientation
        void Window_OrientationChanged ( object sender, System.EventArgs e )
        {
            ChangeResolution();//change the resolution
        }

        //initialise the screen
        protected override void Initialize()
        {
            base.Initialize();
        }

        //load the content
        protected override void LoadContent()
        {
            //resolution
            resolution = new Resolution( graphics );
            // Called before the screens exist, so only the resolution is set here; screens build
            // their UI from this virtual size when created.
            ChangeResolution();
            
            //sprite batch
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //repository manager
            repositoryManager = new DefaultRepositoryManager( Content );

            //screen
            screens = new Dictionary<ScreenTypes, IScreen>();
            // No game is running at start; the menu screen sees a null model.
            Model = null;

            //screens
            screens.Add( ScreenTypes.Menu, new MenuScreen( this ) );
            screens.Add( ScreenTypes.Game, new GameScreen( this ) );
            screens.Add( ScreenTypes.Pause, new PauseScreen( this ) );
            screens.Add( ScreenTypes.Win, new WinScreen( this ));
            screens.Add( ScreenTypes.Lose, new LoseScreen( this ) );

            //set start screen
            SetActiveScreen(ScreenTypes.Menu);

            //music
            PlaySong(RepositoryManager.SongRepository.GetContent("title"));
        }

        //unload the content
        protected override void UnloadContent()
        {
            //do nothing
        }

        //update the screen
        protected override void Update ( GameTime gameTime )
        {
            //update the screen
            if( ActiveScreen != null ) 
                ActiveScreen.Update( gameTime );

            base.Update( gameTime );
        }

        //update the screen graphics
        protected override void Draw ( GameTime gameTime )
        {
            //clear the screen
            this.Resolution.BeginDraw();
            // Draw
            SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null,
                              null, null, this.Resolution.GetTransformationMatrix());

            //update the screen
            if ( ActiveScreen != null )
                ActiveScreen.Draw( gameTime );

            SpriteBatch.End();
            base.Draw( gameTime );
        }

        //change the screen resolution
        private void ChangeResolution()
        {
            //if its not null 0 reset before changing
            if ( Resolution != null )
            {
                //based on sizes, change dimentions
                this.Resolution.SetResolution(
                Window.ClientBounds.Width,
                Window.ClientBounds.Height );

                // Landscape gets 1280 by 768 and portrait the same numbers swapped, so the virtual
                // layout follows the device orientation.
                if ( Window.ClientBounds.Width > Window.ClientBounds.Height )
                {
                    resolution.SetVirtualResolution( 1280, 768 );
                }
                else
                {
                    resolution.SetVirtualResolution( 768, 1280 );
                }

                //initialise all screens
                if ( screens != null )
                {
                    // Every screen rebuilds its UI, hidden ones included, so switching screens
                    // after a rotation shows a matching layout.
                    foreach ( IScreen screen in screens.Values )
                    {
                        screen.InitializeUI();
                    }
                }
            }
        }

        //apply active screen
        public void SetActiveScreen( ScreenTypes screen )
        {
            // Throws if called before LoadContent or with a type not added there.
            activeScreen = screens[screen];
        }

        //exit the screen
        public void Exit()
        {
            // Sends the app to the background instead of ending the process, so state survives
            // returning to it.
            Activity.MoveTaskToBack( true );//close back
        }

        //process a valid input
        public bool CanProcessInput(GameTime gameTime, TouchLocation touch)
    {
        // Input is accepted only after more than a quarter second since the last recorded input;
        // SetLastInputTime must be called by the caller when input is used, or this delay never
        // restarts.
        if (( gameTime.TotalGameTime - lastInputTime ).TotalSeconds > 0.25)
        {
            // An invalid touch location, meaning no touch, passes once the delay has elapsed.
            if (touch.State == TouchLocationState.Invalid)
            {
                return true;
            }
            else if (touch.Id != lastTouchID)
            {
                lastTouchID = touch.Id;
                return true;
            }
        }

        return false;
    }

        //set the last input
        public void SetLastInputTime(GameTime gameTime)
        {
            lastInputTime = gameTime.TotalGameTime;
        }

        
        //play the song
        public void PlaySong( Song song )
        {
            //stop any previous song
            StopSong();

            //play new song
            if( song != null )
                MediaPlayer.Play( song );
        }

        //stop the song
        public void StopSong()
        {
            MediaPlayer.Stop();//stop music
        }

    }
}
