/*
 * Stand-in for the XNA Framework 3.1 XACT audio. It reads no file and plays nothing: a cue played
 * from the sound bank prints "sound: NAME".
 */
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }

        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public void PlayCue(string name)
        {
            Console.WriteLine("sound: " + name);
        }
    }
}
