/*
 * Stand-in for the XNA Framework 3.1 keyboard. The keyboard is standard input: each line names one
 * Keys member, in any case. The keys go down one at a time, one frame each, in the order read, with
 * a frame with no key down between two keys.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        None, Up, Down, Left, Right, Enter, Space, Escape, W, A, S, D, Q, E, L
    }

    public struct KeyboardState
    {
        private readonly Keys down;

        internal KeyboardState(Keys down) { this.down = down; }

        public bool IsKeyDown(Keys key) { return key != Keys.None && key == down; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public static class Keyboard
    {
        private static readonly ConcurrentQueue<Keys> pending = new ConcurrentQueue<Keys>();
        private static Keys down;

        public static KeyboardState GetState() { return new KeyboardState(down); }

        /// <summary>Reads key names from the reader on a background thread until it ends.</summary>
        internal static void Listen(TextReader reader)
        {
            Keys ignored;
            while (pending.TryDequeue(out ignored)) { }
            down = Keys.None;
            Thread thread = new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Keys key;
                    string name = line.Trim();
                    if (Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(Keys), key) && key != Keys.None)
                        Enqueue(key);
                    else if (name.Length > 0)
                        Console.Error.WriteLine("unknown key: " + name);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        internal static void Enqueue(Keys key)
        {
            pending.Enqueue(key);
        }

        /// <summary>Called once a frame: a key that was down goes up, else the next key goes down.</summary>
        internal static void NextFrame()
        {
            if (down != Keys.None)
                down = Keys.None;
            else if (!pending.TryDequeue(out down))
                down = Keys.None;
        }
    }
}
