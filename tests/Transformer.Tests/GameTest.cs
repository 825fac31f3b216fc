/*
 * Test helpers. Each test runs in a fresh folder holding a copy of the game's data files; the folder
 * is also the home folder, where the results screen keeps its top ten. GameDriver is the game as
 * Program starts it, run one frame at a time (update, draw, present) as Game.Run does, with keys
 * typed in between; what the screen prints is kept in Output.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Transformer.Tests
{
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter consoleOut = Console.Out;
        protected readonly string Folder;

        protected GameTest()
        {
            Folder = Path.Combine(Path.GetTempPath(), "transformer-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(Folder, "Content", "xml"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content", "xml")))
                File.Copy(file, Path.Combine(Folder, "Content", "xml", Path.GetFileName(file)));
            Environment.CurrentDirectory = Folder;
            Environment.SetEnvironmentVariable("HOME", Folder);
            Console.SetOut(new StringWriter());
        }

        public void Dispose()
        {
            Console.SetOut(consoleOut);
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
        }
    }

    class GameDriver : Transformer
    {
        private static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private TimeSpan time;
        public readonly StringWriter Output = new StringWriter();

        public GameDriver()
        {
            Console.SetOut(Output);
            Screen.Clear();
            Initialize();
        }

        public ScreenManager ScreenManager
        {
            get { return Components.OfType<ScreenManager>().Single(); }
        }

        public void Frame()
        {
            Keyboard.NextFrame();
            time += FrameTime;
            GameTime gameTime = new GameTime(time, FrameTime, time, FrameTime);
            Update(gameTime);
            Draw(gameTime);
            Screen.Present();
        }

        /// <summary>Each key is down for one frame and up for the next.</summary>
        public void Type(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Keyboard.Enqueue(key);
                Frame();
                Frame();
            }
        }

        public void Wait(double seconds)
        {
            for (int i = 0; i < seconds * 60; i++)
                Frame();
        }
    }
}
