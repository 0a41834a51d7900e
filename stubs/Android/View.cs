// Stand-in for Android (Android.Views): the content view, and the touch screen, fed from the
// mouse because MonoGame's desktop build never fills TouchPanel.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.Views
{
    public class View
    {
    }

    /// <summary>
    /// Turns the left mouse button into touch 0: pressed on the button-down edge, moved while
    /// held, released on the button-up edge.
    /// </summary>
    public class MouseTouchScreen : GameComponent
    {
        private static readonly MethodInfo addEvent = typeof(TouchPanelState).GetMethod("AddEvent",
            BindingFlags.Instance | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);
        private bool wasPressed;
        private Point lastPosition;

        public MouseTouchScreen(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed;

            if (pressed && !wasPressed)
            {
                AddEvent(TouchLocationState.Pressed, mouse.Position);
            }
            else if (pressed && mouse.Position != lastPosition)
            {
                AddEvent(TouchLocationState.Moved, mouse.Position);
            }
            else if (!pressed && wasPressed)
            {
                AddEvent(TouchLocationState.Released, mouse.Position);
            }
            wasPressed = pressed;
            lastPosition = mouse.Position;
        }

        private void AddEvent(TouchLocationState state, Point position)
        {
            addEvent.Invoke(TouchPanel.GetState(Game.Window), new object[] { 0, state, position.ToVector2() });
        }
    }
}
