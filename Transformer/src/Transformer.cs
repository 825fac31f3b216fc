/*
 * The game itself. Creating it reads the saved options, prepares the picture names and puts the
 * main menu on the screen manager; Run then drives the screens at 1280 by 720 until Exit.
 */
using System;
using Microsoft.Xna.Framework;

namespace Transformer
{
    public class Transformer : Game
    {
        /// <summary>
        /// The running game, through which boards, screens and pictures reach its content,
        /// components and graphics device.
        /// </summary>
        public static Transformer Instance;

        /// <summary>
        /// How long the board, option and results screens take to come on.
        /// </summary>
        public static readonly TimeSpan TransitionTime = TimeSpan.FromSeconds(1.0);

        private GraphicsDeviceManager graphics;
        private ScreenManager screenManager;

        public Transformer()
        {
            Instance = this;

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            OptionMemory.ReadXmlData();
            OptionMemory.DesignColors();
            // The picture names are static and Initialize appends to them, so a second game in
            // the same process must not add them again.
            if (PictureDatabase.Count == 0)
            {
                PictureDatabase.Initialize();
            }

            screenManager.AddScreen(new MainMenuScreen());
        }

        protected override void Update(GameTime gameTime)
        {
            Audio.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
