/*
 * Holds an actual size and a virtual size. Dialogs lay out with Width and Height and map touches
 * back using Viewport and GetInvertMatrix.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace View.Game {
    public interface IResolution {
        int ActualWidth { get; }
        int ActualHeight { get; }
        int Width { get; }
        int Height { get; }
        Viewport Viewport { get; }

        Matrix GetInvertMatrix();
        Matrix GetTransformationMatrix();

        void SetResolution(int Width, int Height);
        void SetVirtualResolution(int Width, int Height);
        void BeginDraw();
    }
}
