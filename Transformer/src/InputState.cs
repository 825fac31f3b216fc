/*
 * Reads the keyboard once a frame and tells which commands were given. Each command is true only
 * on the frame its key goes down, not while it is held. Arrows move in menus and on the board,
 * Enter or Space selects, Escape cancels, W/S/A/D flip the selected chip, Q/E turn the board and
 * L shows the layout.
 */
using Microsoft.Xna.Framework.Input;

namespace Transformer
{
    public class InputState
    {
        private KeyboardState currentState;
        private KeyboardState lastState;

        public void Update()
        {
            lastState = currentState;
            currentState = Keyboard.GetState();
        }

        private bool IsNewKeyPress(Keys key)
        {
            return currentState.IsKeyDown(key) && lastState.IsKeyUp(key);
        }

        public bool MenuUp
        {
            get { return IsNewKeyPress(Keys.Up); }
        }

        public bool MenuDown
        {
            get { return IsNewKeyPress(Keys.Down); }
        }

        public bool MenuLeft
        {
            get { return IsNewKeyPress(Keys.Left); }
        }

        public bool MenuRight
        {
            get { return IsNewKeyPress(Keys.Right); }
        }

        public bool MenuSelect
        {
            get { return IsNewKeyPress(Keys.Enter) || IsNewKeyPress(Keys.Space); }
        }

        public bool MenuCancel
        {
            get { return IsNewKeyPress(Keys.Escape); }
        }

        public bool FlipUp
        {
            get { return IsNewKeyPress(Keys.W); }
        }

        public bool FlipDown
        {
            get { return IsNewKeyPress(Keys.S); }
        }

        public bool FlipLeft
        {
            get { return IsNewKeyPress(Keys.A); }
        }

        public bool FlipRight
        {
            get { return IsNewKeyPress(Keys.D); }
        }

        public bool FlipCameraLeft
        {
            get { return IsNewKeyPress(Keys.Q); }
        }

        public bool FlipCameraRight
        {
            get { return IsNewKeyPress(Keys.E); }
        }

        public bool ShowLayout
        {
            get { return IsNewKeyPress(Keys.L); }
        }
    }
}
