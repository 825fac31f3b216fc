/*
 * One entry of a MenuScreen, drawn as text with the screen manager's font. While the entry is
 * selected its selection fade rises toward 1 and the text pulses; otherwise the fade sinks toward 0.
 * Selecting the entry raises Selected.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    class MenuEntry
    {
        private string text;

        /// <summary>
        /// 0 when the entry is not selected, 1 when it has been selected for a quarter second.
        /// </summary>
        protected float selectionFade;

        protected float scale = 1.0f;

        public event EventHandler<EventArgs> Selected;

        public MenuEntry(string text)
        {
            this.text = text;
        }

        public float Scale
        {
            set { scale = value; }
        }

        public virtual void OnSelectEntry()
        {
            if (Selected != null)
            {
                Selected(this, EventArgs.Empty);
            }
        }

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
            {
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            }
            else
            {
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
            }
        }

        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Yellow : Color.White;
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float drawScale = scale * (1 + pulsate * 0.05f * selectionFade);

            ScreenManager screenManager = screen.ScreenManager;
            SpriteFont font = screenManager.Font;
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            screenManager.SpriteBatch.DrawString(font, text, position, color, 0,
                                                 origin, drawScale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
