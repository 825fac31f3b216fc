/*
 * Builds and runs an options screen where paired up/down image entries change values held in
 * OptionMemory, and separate entries return to the main menu with or without saving. The
 * constructor creates the entries and subscribes their handlers; LoadContent gives them textures
 * once a ScreenManager is attached. Each handler changes OptionMemory and sets saveVisible, which
 * decides whether Draw shows the save button. Draw reads OptionMemory every frame, so a changed
 * value shows on the next frame. Draw relies on the order of MenuEntries: five up/down pairs, then
 * back, then save.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    /// <summary>
    /// The option screen is brought up over the top of the main menu
    /// screen 
    /// </summary>
    class OptionMenuScreen : MenuScreen
    {

        #region Field Region

        Texture2D backTexture;
        Vector2 backTextureOrigin;

        Texture2D titleTexture;
        Vector2 titleTextureOrigin;


        Texture2D designTexture;
        Vector2 designTextureOrigin;

        ImageMenuEntry playerNumberInc;
        ImageMenuEntry playerNumberDec;

        ImageMenuEntry designInc;
        ImageMenuEntry designDec;

        ImageMenuEntry missionSetInc;
        ImageMenuEntry missionSetDec;

        ImageMenuEntry memoryInc;
        ImageMenuEntry memoryDec;

        ImageMenuEntry clevernessInc;
        ImageMenuEntry clevernessDec;


        ImageMenuEntry back;
        ImageMenuEntry save;


        /// <summary>
        /// Starts false and turns true after any option handler runs; it hides or shows only the
        /// save button in Draw.
        /// </summary>
        bool saveVisible;

        DesignAnimation designAni;

        #endregion

        #region Constructor Region

        /// <summary>
        /// Entries are built with null textures because content is not loaded yet; LoadContent
        /// assigns them later.
        /// </summary>
        public OptionMenuScreen()
            : base("Option Menu")
        {
            TransitionOnTime = Transformer.TransitionTime;
            TransitionOffTime = TimeSpan.FromSeconds(1.0);
            playerNumberInc = new ImageMenuEntry(null);
            playerNumberDec = new ImageMenuEntry(null);
            designInc = new ImageMenuEntry(null);
            designDec = new ImageMenuEntry(null);
            missionSetInc = new ImageMenuEntry(null);
            missionSetDec = new ImageMenuEntry(null);
            memoryInc = new ImageMenuEntry(null);
            memoryDec = new ImageMenuEntry(null);
            clevernessInc = new ImageMenuEntry(null);
            clevernessDec = new ImageMenuEntry(null);
            back = new ImageMenuEntry(null);
            save = new ImageMenuEntry(null);


            playerNumberInc.Selected += playerNumberIncMenuEntrySelected;
            playerNumberDec.Selected += playerNumberDecMenuEntrySelected;
            designInc.Selected += designSetIncMenuEntrySelected;
            designDec.Selected += designSetDecMenuEntrySelected;
            missionSetInc.Selected += missionSetIncMenuEntrySelected;
            missionSetDec.Selected += missionSetDecMenuEntrySelected;
            memoryInc.Selected += memoryIncMenuEntrySelected;
            memoryDec.Selected += memoryDecMenuEntrySelected;
            clevernessInc.Selected += clevernessIncMenuEntrySelected;
            clevernessDec.Selected += clevernessDecMenuEntrySelected;

            back.Selected += backMenuEntrySelected;
            save.Selected += saveMenuEntrySelected;

            // The order of these adds is fixed: indices 0–9 are up/down pairs read two at a time
            // by Draw, back sits at Count - 2 and save at Count - 1.
            MenuEntries.Add(playerNumberInc);
            MenuEntries.Add(playerNumberDec);
            MenuEntries.Add(designInc);
            MenuEntries.Add(designDec);
            MenuEntries.Add(missionSetInc);
            MenuEntries.Add(missionSetDec);
            MenuEntries.Add(memoryInc);
            MenuEntries.Add(memoryDec);
            MenuEntries.Add(clevernessInc);
            MenuEntries.Add(clevernessDec);
            MenuEntries.Add(back);
            MenuEntries.Add(save);
        }

        #endregion

        #region Initialization

        public override void LoadContent()
        {

            // Without a ScreenManager, Game or content manager no texture can load, so only the
            // base setup runs and the entries keep null textures.
            if (ScreenManager == null || ScreenManager.Game == null || ScreenManager.Game.Content == null)
            {
                // err screenmanger is zero !!!
                base.LoadContent();
                return;
            }

            titleTexture = null;
            titleTextureOrigin = titleTexture == null ? Vector2.Zero : new Vector2(titleTexture.Width / 2, titleTexture.Height / 2);
            backTexture = ScreenManager.Game.Content.Load<Texture2D>("Textures/OptionMenueBackg");
            backTextureOrigin = Vector2.Zero;

            // The preview image is looked up by the current design number, so design 3 loads
            // "Pictures/3".
            designTexture = ScreenManager.Game.Content.Load<Texture2D>("Pictures/" + OptionMemory.MissionDesign.ToString());
            designTextureOrigin = Vector2.Zero;


            Texture2D up = ScreenManager.Game.Content.Load<Texture2D>("Textures/UpHL");
            Texture2D down = ScreenManager.Game.Content.Load<Texture2D>("Textures/downHL");

            // All five up entries share one texture and all five down entries share another.
            playerNumberInc.Texture = up;
            playerNumberDec.Texture = down;
            designInc.Texture = up;
            designDec.Texture = down;
            missionSetInc.Texture = up;
            missionSetDec.Texture = down;
            memoryInc.Texture = up;
            memoryDec.Texture = down;
            clevernessInc.Texture = up;
            clevernessDec.Texture = down;

            back.Texture = ScreenManager.Game.Content.Load<Texture2D>("Textures/back");
            save.Texture = ScreenManager.Game.Content.Load<Texture2D>("Textures/save");

            // Initial focus goes to the back entry, which with twelve entries is index 10.
            SelectedEntry = MenuEntries.Count - 2;

            designAni = new DesignAnimation(Transformer.Instance);
            designAni.SetAnimation(9, 1, 200, 200, 0.5f);

            base.LoadContent();
        }

        public override void HandleInput(InputState input)
        {
            // menu 
            if (input.MenuUp || input.MenuDown)
            {
                // The focus sound plays before the base class handles the input that moves the
                // selection.
                Audio.Play("Focus Menu Item");
            }
            base.HandleInput(input);
        }

        #endregion

        #region Handle Input

        protected override void OnCancel()
        {
            const string message = "Are you sure you want to exit Transformer?";

            // Cancel asks for confirmation first; the game exits only if the box is accepted.
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox);
        }

        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        void playerNumberIncMenuEntrySelected(object obj, EventArgs args)
        {
            // The count can only rise while it is below MaxPlayer - 1, so this handler never
            // pushes it past MaxPlayer - 1.
            if (OptionMemory.NumberPlayers < OptionMemory.MaxPlayer - 1)
            {
                OptionMemory.NumberPlayers++;
            }

            saveVisible = true;
        }

        void playerNumberDecMenuEntrySelected(object obj, EventArgs args)
        {
            // The count never drops below 1 here.
            if (OptionMemory.NumberPlayers > 1)
            {
                OptionMemory.NumberPlayers--;
            }
            saveVisible = true;
        }


        void designSetIncMenuEntrySelected(object obj, EventArgs args)
        {
            // The value stays at MaxMissionDesign once reached, but colours and the preview image
            // are still refreshed below.
            if (OptionMemory.MissionDesign < OptionMemory.MaxMissionDesign)
            {
                OptionMemory.MissionDesign++;
            }
            // DesignColors runs after the design number changes, and the preview texture is
            // reloaded to match the new number.
            OptionMemory.DesignColors();
            designTexture = ScreenManager.Game.Content.Load<Texture2D>("Pictures/" + OptionMemory.MissionDesign.ToString());
            saveVisible = true;
        }

        void designSetDecMenuEntrySelected(object obj, EventArgs args)
        {
            // The lower limit is 1; colours and the preview are refreshed even when the value is
            // already 1.
            if (OptionMemory.MissionDesign > 1)
            {
                OptionMemory.MissionDesign--;
            }
            OptionMemory.DesignColors();
            designTexture = ScreenManager.Game.Content.Load<Texture2D>("Pictures/" + OptionMemory.MissionDesign.ToString());
            saveVisible = true;
        }

        void missionSetIncMenuEntrySelected(object obj, EventArgs args)
        {
            // After MissionSet is assigned, the mission header is read and then the layout is
            // chosen, in that order.
            OptionMemory.MissionSet = 2;
            saveVisible = true;
            OptionMemory.ReadMissionhead();
            OptionMemory.ChooseLayout();
        }

        void missionSetDecMenuEntrySelected(object obj, EventArgs args)
        {
            OptionMemory.MissionSet = 2;
            saveVisible = true;
            OptionMemory.ReadMissionhead();
            OptionMemory.ChooseLayout();
        }

        void memoryIncMenuEntrySelected(object obj, EventArgs args)
        {
            // Memory stays within 0 to MaxMemoryAmount across this handler and the one below.
            if (OptionMemory.MemoryAmount < OptionMemory.MaxMemoryAmount)
            {
                OptionMemory.MemoryAmount++;
            }

            saveVisible = true;
        }

        void memoryDecMenuEntrySelected(object obj, EventArgs args)
        {
            if (OptionMemory.MemoryAmount > 0)
            {
                OptionMemory.MemoryAmount--;
            }
            saveVisible = true;
        }

        void clevernessIncMenuEntrySelected(object obj, EventArgs args)
        {
            // After clamping, Obliviousness is set from Cleverness: 1 gives 9, 2 gives 18, 3 gives
            // 54. Any other value leaves Obliviousness unchanged. If Cleverness is already 3 and
            // MaxCleverness is 3, it stays 3 and Obliviousness is set to 54 again.
            if (OptionMemory.Cleverness < OptionMemory.MaxCleverness)
            {
                OptionMemory.Cleverness++;
            }
            if (OptionMemory.Cleverness == 1)
            {
                OptionMemory.Obliviousness = 9;
            }
            if (OptionMemory.Cleverness == 2)
            {
                OptionMemory.Obliviousness = 18;
            }
            if (OptionMemory.Cleverness == 3)
            {
                OptionMemory.Obliviousness = 54;
            }
            saveVisible = true;
        }

        void clevernessDecMenuEntrySelected(object obj, EventArgs args)
        {
            // Cleverness never drops below 1 here; Obliviousness is then set with the same 1/2/3
            // mapping as the increment handler.
            if (OptionMemory.Cleverness > 1)
            {
                OptionMemory.Cleverness--;
            }
            if (OptionMemory.Cleverness == 1)
            {
                OptionMemory.Obliviousness = 9;
            }
            if (OptionMemory.Cleverness == 2)
            {
                OptionMemory.Obliviousness = 18;
            }
            if (OptionMemory.Cleverness == 3)
            {
                OptionMemory.Obliviousness = 54;
            }
            saveVisible = true;
        }

        void backMenuEntrySelected(object obj, EventArgs args)
        {
            // The screen removes itself and pushes a new main menu instead of returning to an
            // existing one.
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen());
        }

        void saveMenuEntrySelected(object obj, EventArgs args)
        {
            // Settings are written before the screen closes; saveVisible is cleared so the button
            // is hidden again.
            OptionMemory.WriteXmlData();
            saveVisible = false;
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen());
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draw the screen with the option values, their descriptions,
        /// the design preview and the back and save buttons.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont bigFont = ScreenManager.FontBig;
            SpriteFont smallFont = ScreenManager.Font;

            float scaleX = spriteBatch.GraphicsDevice.Viewport.Width / 1280f;
            float scaleY = spriteBatch.GraphicsDevice.Viewport.Height / 720f;
            // The smaller axis factor is used for uniform scaling so sprites keep their aspect
            // ratio. A 1280x1024 viewport gives scaleX 1.0 and scaleY 1.6, so scale is 1.0.
            float scale = scaleX > scaleY ? scaleY : scaleX;

            // Both arrays are indexed by menu entry. The loop in this method reads only even
            // indices, the up entry of each pair, and description[5] is read separately as a
            // second line under index 4.
            string[] options = new string[10];
            string[] description = new string[10];

            options[0] = OptionMemory.NumberPlayers.ToString();
            options[2] = OptionMemory.MissionDesign.ToString();
            options[4] = OptionMemory.MissionSet.ToString();
            options[6] = OptionMemory.MemoryAmount.ToString();
            options[8] = OptionMemory.Cleverness.ToString();

            description[0] = "";
            description[2] = "With " + OptionMemory.MaxDesignColor.ToString() + " Colors";
            description[4] = OptionMemory.MissionName;
            description[5] = OptionMemory.MissionComment;
            description[6] = "Possible: " + OptionMemory.MaxMemoryAmount;

            // Only Cleverness values 1 to 3 get a label; other values leave description[8] unset.
            switch (OptionMemory.Cleverness)
            {

                case 1:
                    description[8] = "Pupil"; break;
                case 2:
                    description[8] = "Student"; break;
                case 3:
                    description[8] = "Professor"; break;
            }


            spriteBatch.Begin();
            int menuLineSpacing = (int)(56.0f * scaleY);

            // Despite its name, this holds the viewport height, so the vertical positions below
            // are measured up from the bottom edge.
            float center = spriteBatch.GraphicsDevice.Viewport.Height;

            // With a 720-pixel-high viewport this starts the first row at y = 78.
            Vector2 menuPosition = new Vector2(130.0f * scaleX, center - 642.0f * scaleY);

            // Fades the screen with its transition: at TransitionPosition 0 every component is 1
            // (opaque white tint), and at 0.25 every component is 0.75.
            Color color = new Color(Vector4.One * (1.0f - TransitionPosition));

            // Draw the background rectangle.
            spriteBatch.Draw(
                backTexture,
                new Vector2(0, center - (backTexture.Height * scaleY)),
                null,
                color,
                0.0f,
                backTextureOrigin,
                new Vector2(scaleX, scaleY),
                SpriteEffects.None,
                0.5f);


            // The last two entries, back and save, are drawn separately after this loop. The loop
            // body also advances i, so each pass draws one up/down pair.
            for (int i = 0; i < MenuEntries.Count - 2; i++)
            {

                MenuEntry menuEntry = MenuEntries[i];

                menuEntry.Scale = scale;

                bool isSelected = IsActive && (i == SelectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);

                // Each text is drawn twice: a dark copy offset 3 pixels right and 3 up, then the
                // bright copy on top. With the default Begin, draw order decides which copy shows
                // over the other.
                spriteBatch.DrawString(bigFont, options[i], new Vector2(menuPosition.X + (93.0f * scaleX), menuPosition.Y + (12.0f * scaleY)),
                                                  new Color(50, 25, 0), 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.4f);
                spriteBatch.DrawString(bigFont, options[i], new Vector2(menuPosition.X + (90.0f * scaleX), menuPosition.Y + (15.0f * scaleY)),
                                                  new Color(250, 200, 50), 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.4f);

                float w = menuPosition.X + (610.0f * scaleX);
                float h = menuPosition.Y + (15.0f * scaleY);

                spriteBatch.DrawString(bigFont, description[i], new Vector2(w + 2, h - 2),
                                new Color(50, 25, 0), 0.0f, Vector2.Zero, scale * 0.5f, SpriteEffects.None, 0.4f);
                spriteBatch.DrawString(bigFont, description[i], new Vector2(w, h),
                                                  new Color(250, 200, 50), 0.0f, Vector2.Zero, scale * 0.5f, SpriteEffects.None, 0.4f);
                if (i == 4)
                {
                    h += 30.0f * scaleY;
                    spriteBatch.DrawString(bigFont, description[5], new Vector2(w + 2, h - 2),
                                                                new Color(50, 25, 0), 0.0f, Vector2.Zero, scale * 0.4f, SpriteEffects.None, 0.4f);
                    spriteBatch.DrawString(bigFont, description[5], new Vector2(w, h),
                                                      new Color(250, 200, 50), 0.0f, Vector2.Zero, scale * 0.4f, SpriteEffects.None, 0.4f);

                }

                // Moves to the down entry of the current pair; together with the loop's own
                // increment, the next pass starts at the next up entry.
                i++;
                if (i < MenuEntries.Count - 2)
                {
                    // The down entry sits just below its up entry (its height minus 2, scaled),
                    // and the next pair starts a further menuLineSpacing lower.
                    menuPosition.Y += (menuEntry.GetHeight(this) - 2) * scaleY;

                    var menuEntry2 = MenuEntries[i];

                    menuEntry2.Scale = scale;

                    bool isSelected2 = IsActive && (i == SelectedEntry);
                    menuEntry2.Draw(this, menuPosition, isSelected2, gameTime);

                    menuPosition.Y += menuLineSpacing;
                }
            }

            // Get the design pic
            designAni.Update(0.1f);
            // The preview is a square of 82 pixels times the uniform scale, placed at a position
            // scaled separately on each axis.
            Rectangle destRect = new Rectangle((int)(590.0f * scaleX), (int)(180.0f * scaleY), (int)(82.0f * scale), (int)(82.0f * scale));
            designAni.Draw(spriteBatch, designTexture, destRect, color);
            // Draw the menu exit text
            {
                MenuEntry menuEntry = MenuEntries[MenuEntries.Count - 2];

                menuEntry.Scale = scale;

                // Back is drawn at a fixed spot near the bottom-left, 150 scaled pixels above the
                // bottom edge, and shows as selected only while this screen is active.
                bool isSelected = IsActive && (MenuEntries.Count - 2 == SelectedEntry);

                menuEntry.Draw(this, new Vector2(140.0f * scaleX, (center - (150.0f * scaleY))), isSelected, gameTime);
            }

            // save button
            if (saveVisible)
            {
                // Save is drawn only after an option has changed, on the same row as back but
                // further right.
                MenuEntry menuEntry = MenuEntries[MenuEntries.Count - 1];

                menuEntry.Scale = scale;

                bool isSelected = IsActive && ((MenuEntries.Count - 1) == SelectedEntry);

                menuEntry.Draw(this, new Vector2(700.0f * scaleX, (center - (150.0f * scaleY))), isSelected, gameTime);
            }

            spriteBatch.End();
        }


        #endregion

    }
}
