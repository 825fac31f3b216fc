/*
 * Provides a base for menu screens. Subclasses fill MenuEntries, and this class keeps a wrapping
 * selection index and forwards select and cancel input. Each frame it updates every entry with
 * whether it is selected, then draws the entries stacked below a centred title. Entries and title
 * slide and fade with the screen's transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Transformer
{
    /// <summary>
    /// base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        /// <summary>
        /// Entries are kept in display order. selectedEntry indexes into this list and starts at
        /// the first entry.
        /// </summary>
        private List<MenuEntry> menuEntries = new List<MenuEntry>();
        private int selectedEntry = 0;
        private string menuTitle;

        /// <summary>
        /// gets the list of menu entries
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        /// <summary>
        /// gets and sets the currently selected menu enty
        /// </summary>
        public int SelectedEntry
        {
            get { return selectedEntry; }
            // Values at or beyond the entry count are ignored, so the index stays on an existing
            // entry.
            set { if (value < menuEntries.Count) selectedEntry = value; }
        }

        /// <summary>
        /// constructs a new menu screen with a given title.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // The half-second transitions drive the slide offset and the title fade in Draw.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// responds to user input, changing the selected entry and accepting or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Up and left both step back, and down and right both step forward, wrapping at the
            // ends: with three entries, up from 0 gives 2. Pressing two directions in one frame
            // applies both steps.
            if (input.MenuUp)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }
            if (input.MenuLeft)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.MenuDown)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            if (input.MenuRight)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Select takes priority over cancel when both arrive in the same frame.
            if (input.MenuSelect)
                OnSelectEntry(selectedEntry);
            else if (input.MenuCancel)
                OnCancel();
        }

        /// <summary>
        /// handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            // Forwards to the handler of the currently selected entry.
            menuEntries[selectedEntry].OnSelectEntry();
        }

        /// <summary>
        /// handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel()
        {
            // Cancelling closes this screen with its transition.
            ExitScreen();
        }

        /// <summary>
        /// helper overload makes it easy to use OnCancel as a menu entry event handler.
        /// </summary>
        protected void OnCancel(object sender, EventArgs e)
        {
            OnCancel();
        }

        /// <summary>
        /// updates the menu
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Entries show as selected only while this screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// draws the menu
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            // Entries start at (100, 150). The squared TransitionPosition eases the slide: a
            // position of 0.5 gives an offset of 0.25, which is 64 px left while transitioning on
            // or 128 px right otherwise.
            Vector2 position = new Vector2(100, 150);

            // make the menu slide into place during a transition, using a
            // power integral transform
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            //slide the menu off screen during each transition
            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            spriteBatch.Begin();
            // Draw each menu entry in turn
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Each entry reports its own height, so the entries stack without overlapping.
                position.Y += menuEntry.GetHeight(this);
            }

            //Draw the title
            Vector2 titlePositon = new Vector2(426, 80);
            // Using half the measured size as the origin centres the title on (426, 80). During
            // transitions it rises by up to 100 px and fades with TransitionAlpha.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192, TransitionAlpha);
            float titleScale = 1.25f;

            titlePositon.Y -= transitionOffset * 100;

            spriteBatch.DrawString(font, menuTitle, titlePositon, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
