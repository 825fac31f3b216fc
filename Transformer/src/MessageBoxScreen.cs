/*
 * A popup with a message, drawn centred over the screens below it. MenuSelect raises Accepted and
 * closes it; MenuCancel raises Cancelled and closes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    class MessageBoxScreen : GameScreen
    {
        /// <summary>
        /// The text starts with a newline, so the key hints appear on their own lines under the
        /// message.
        /// </summary>
        private const string usageText = "\nEnter, Space = ok\nEscape = cancel";
        private string message;

        public event EventHandler<EventArgs> Accepted;
        public event EventHandler<EventArgs> Cancelled;

        /// <summary>
        /// This constructor always adds the key hints.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        {
        }

        public MessageBoxScreen(string message, bool includeUsageText)
        {
            this.message = includeUsageText ? message + usageText : message;

            // A popup does not cover the screens below it, so the ScreenManager keeps drawing them
            // under the message.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            // A non-zero off time makes ExitScreen fade the box out rather than remove it at once.
            // At 60 frames a second, each frame moves the position by about 16.7 / 200, so the
            // fade takes about 12 frames.
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            // Select is checked first, so if Enter and Escape go down on the same frame, only
            // Accepted is raised.
            if (input.MenuSelect)
            {
                if (Accepted != null)
                {
                    Accepted(this, EventArgs.Empty);
                }
                // Once ExitScreen runs, the next Update puts the box in TransitionOff. The
                // ScreenManager then stops calling HandleInput, so a second key press during the
                // fade cannot raise an event again.
                ExitScreen();
            }
            else if (input.MenuCancel)
            {
                if (Cancelled != null)
                {
                    Cancelled(this, EventArgs.Empty);
                }
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            // This centres the text. For example, an 800 by 600 viewport and text measuring 300 by
            // 90 give (250, 255).
            Vector2 textPosition = (viewportSize - font.MeasureString(message)) / 2;
            Color color = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, textPosition, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
