/*
 * Modal overlay contract; both dialogs here call InitializeUI from their constructors to build
 * their controls.
 */
using Microsoft.Xna.Framework;

namespace View.Dialogs {
    public interface IDialog {
        void Draw(GameTime gameTime);
        void Update(GameTime gameTime);
        void InitializeUI();
    }
}
