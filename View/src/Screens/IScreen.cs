/*
 * A screen that can show a dialog; dialogs call CloseDialog when their close button fires.
 */
using Microsoft.Xna.Framework;
using View.Dialogs;

namespace View.Screens {
    public interface IScreen {
        void Draw(GameTime gameTime);
        void Update(GameTime gameTime);
        void CloseDialog();
        void ShowDialog(IDialog dialog);
        void InitializeUI();
    }
}
