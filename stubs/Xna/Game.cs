/*
 * Stand-in for the XNA Framework 3.1 game loop (XNA runs only on Windows with DirectX). There is
 * no window: Run initializes the components, then loops at 60 frames a second of real time,
 * updating the game and its enabled components and drawing the visible ones, until Exit. Game
 * time advances by one sixtieth of a second a frame; real time is read from a clock. The
 * keyboard is standard input and the screen is what SpriteBatch.DrawString prints.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalRealTime { get; private set; }
        public TimeSpan ElapsedRealTime { get; private set; }
        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// A second service of the same type replaces the first in this stub, where XNA's
        /// AddService throws ArgumentException. It is also internal here, not public.
        /// </summary>
        internal void AddService(Type serviceType, object provider) { services[serviceType] = provider; }

        public object GetService(Type serviceType)
        {
            object provider;
            services.TryGetValue(serviceType, out provider);
            return provider;
        }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }
        public bool Enabled { get; set; }
        public int UpdateOrder { get; set; }

        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game)
        {
            Visible = true;
        }

        public bool Visible { get; set; }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        /// <summary>Content is loaded as the component is initialized.</summary>
        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    /// <summary>A component added after the game has initialized is initialized when added.</summary>
    public class GameComponentCollection : Collection<GameComponent>
    {
        private readonly Game game;

        internal GameComponentCollection(Game game) { this.game = game; }

        protected override void InsertItem(int index, GameComponent item)
        {
            // Adding a component that is already in the collection succeeds here, where XNA throws
            // ArgumentException. XNA also raises ComponentAdded, which this stub lacks.
            base.InsertItem(index, item);
            if (game.IsInitialized)
                item.Initialize();
        }
    }

    public class GraphicsDeviceManager
    {
        private GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            game.Services.AddService(typeof(GraphicsDeviceManager), this);
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }

        /// <summary>Created on first use, with the preferred back buffer size as its viewport.</summary>
        public GraphicsDevice GraphicsDevice
        {
            // Here the device is created on first read, even before Run. In XNA this property is
            // null until the game creates the device.
            get
            {
                if (device == null)
                    device = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
                return device;
            }
        }
    }

    public class Game : IDisposable
    {
        private static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private bool exiting;

        public Game()
        {
            Components = new GameComponentCollection(this);
            Services = new GameServiceContainer();
            Content = new ContentManager(Services);
        }

        internal bool IsInitialized { get; private set; }

        public GameComponentCollection Components { get; private set; }
        public GameServiceContainer Services { get; private set; }
        public ContentManager Content { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                GraphicsDeviceManager manager = (GraphicsDeviceManager)Services.GetService(typeof(GraphicsDeviceManager));
                return manager == null ? null : manager.GraphicsDevice;
            }
        }

        public void Run()
        {
            exiting = false;
            Keyboard.Listen(Console.In);
            Screen.Clear();
            Initialize();

            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan totalGameTime = TimeSpan.Zero;
            TimeSpan lastRealTime = TimeSpan.Zero;
            while (!exiting)
            {
                Keyboard.NextFrame();
                TimeSpan realTime = clock.Elapsed;
                totalGameTime += FrameTime;
                GameTime gameTime = new GameTime(realTime, realTime - lastRealTime, totalGameTime, FrameTime);
                lastRealTime = realTime;

                Update(gameTime);
                if (exiting)
                    break;
                Draw(gameTime);
                Screen.Present();

                TimeSpan wait = totalGameTime - clock.Elapsed;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
            }
        }

        public void Exit()
        {
            exiting = true;
        }

        protected virtual void Initialize()
        {
            IsInitialized = true;
            foreach (GameComponent component in Components.ToArray())
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }

        /// <summary>Components may add others while they update, so a copy is walked.</summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.OrderBy(c => c.UpdateOrder).ToArray())
                if (component.Enabled)
                    component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            // Components are drawn in the order they were added, because this stub has no
            // DrawOrder, the value XNA sorts by.
            foreach (DrawableGameComponent component in Components.OfType<DrawableGameComponent>().ToArray())
                if (component.Visible)
                    component.Draw(gameTime);
        }

        /// <summary>
        /// Disposes nothing here, where XNA's Game.Dispose also disposes its disposable components
        /// and its graphics device.
        /// </summary>
        public void Dispose() { }
    }
}
