using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using View.Game;

namespace MobileDungeonCrawler
{
    /// <summary>
    /// Maps a fixed virtual size onto the real back buffer with black bars, keeping the virtual
    /// aspect ratio.
    /// </summary>
    public class Resolution : IResolution
    {
        //instance variables
        private GraphicsDeviceManager graphics;
        private Matrix scale;
        private Matrix inverse;
        private bool needsRecalc;
        //actual screen with
        public int ActualWidth { get; set; }
        //actual screen height 
        public int ActualHeight { get; set; }

        //virtual width of game
        public int Width { get; set; }
        
        //virtual height of game
        public int Height { get; set; }

        public Resolution( GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;

            //set actual screen size
            ActualWidth = this.graphics.PreferredBackBufferWidth;
            ActualHeight = this.graphics.PreferredBackBufferHeight;

            //set recalc flag
            needsRecalc = true;

            //apply the settings
            ApplyResolutionSettings();
        }
        
        //viewport getter
        public Viewport Viewport
        {
            get { return graphics.GraphicsDevice.Viewport; }
        }

        //gets the invert matrix
        public Matrix GetInvertMatrix()
        {
            // The matrices are rebuilt lazily, only when a size change has marked them stale.
            if ( needsRecalc )
            {
                RecreateScaleMatrix();
            }

            return inverse;
        }

        //gets the transformation matrix
        public Matrix GetTransformationMatrix()
        {
            if ( needsRecalc )
            {
                RecreateScaleMatrix();
            }

            return scale;
        }

        //sets dimensions
        public void SetResolution(int Width, int Height)
        {
            ActualWidth = Width;
            ActualHeight = Height;

            ApplyResolutionSettings();
        }

        //set virtual dimentions
        public void SetVirtualResolution(int Width, int Height)
        {
            this.Width = Width;
            this.Height = Height;
            
            //set recalc flag
            needsRecalc = true;
        }

        //applied resizing setting
        private void ApplyResolutionSettings()
        {
            //find actual screen dimentions
            foreach( DisplayMode displayMode in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes )
            {
                //apply dimentions
                graphics.PreferredBackBufferWidth = this.ActualWidth;
                graphics.PreferredBackBufferHeight = this.ActualHeight;
                graphics.IsFullScreen = true;
                // Runs once per supported display mode with identical values, so the result is the
                // same as applying once.
                graphics.ApplyChanges();
            }

            //apply dimentions
            this.ActualWidth = graphics.PreferredBackBufferWidth;
            // Reads back what the device manager kept, as it may differ from what was requested.
            this.ActualHeight = graphics.PreferredBackBufferHeight;
            this.needsRecalc = true;
        }

        //begin the drawing
        public void BeginDraw()
        {
            ResetViewPort();//reset the viewport
            // Clears the whole screen before shrinking the viewport, so the bars outside the game
            // area are black.
            graphics.GraphicsDevice.Clear( Color.Black );//clear
            CreateGameViewPort();// create a new viewport
        }

        //recreates the scale
        private void RecreateScaleMatrix()
        {
            needsRecalc = false;

            // Both axes use the width ratio; this is uniform because the viewport already has the
            // virtual aspect ratio. Example: a 1920 wide viewport with virtual width 1280 gives a
            // scale of 1.5.
            scale = Matrix.CreateScale
            ( ( float ) graphics.GraphicsDevice.Viewport.Width / this.Width,
              ( float ) graphics.GraphicsDevice.Viewport.Width / this.Width, 1f);

            // Inverse maps screen positions, such as touches, back to virtual coordinates.
            inverse = Matrix.Invert( scale );
        }

        //reset the viewport
        private void ResetViewPort()
        {
            Viewport v = new Viewport();
            v.X = 0;
            v.Y = 0;
            v.Width = this.ActualWidth;
            v.Height = this.ActualHeight;
            graphics.GraphicsDevice.Viewport = v;

        }

        //get virtual aspect ratio
        private float GetVirtualAspectRatio()
        {
            return ( float ) this.Width / Height;
        }

        //create a game viewport
        private void CreateGameViewPort()
        {
            //get aspet ratio
            float aspecRatio = GetVirtualAspectRatio();

            //calc width 
            int width = graphics.PreferredBackBufferWidth;

            //height
            int height = ( int ) ( width / aspecRatio + 0.5f );

            bool scaleChanged = false;

            //apply dimentions where needed
            if ( height > graphics.PreferredBackBufferHeight )
            {
                height = graphics.PreferredBackBufferHeight;
                width = ( int ) ( height * aspecRatio + 0.5f );
                scaleChanged = true;
            }

            //create viewport
            Viewport v = new Viewport();
            // Centres the game area; with the example above X is 1280 - 900 = 380.
            v.X = graphics.PreferredBackBufferWidth / 2 - width / 2;
            v.Y = graphics.PreferredBackBufferHeight / 2 - height / 2;
            v.Width = width;
            v.Height = height;
            v.MinDepth = 0;
            v.MaxDepth = 1;

            //recalc if where needed
            if ( scaleChanged )
            {
                needsRecalc = true;
            }
            
            //apply chnages
            graphics.GraphicsDevice.Viewport = v;
        }
    }
}
