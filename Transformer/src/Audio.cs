/*
 * Plays sound cues from fixed XACT audio files loaded when the class is first used. Update must be
 * called regularly so the engine advances the cues that are playing; Play starts a cue by name
 * from the sound bank.
 */
using System;

using Microsoft.Xna.Framework.Audio;


namespace Transformer
{
    static class Audio
    {
        /// <summary>
        /// Comes first because both bank initializers need this engine, and static fields are
        /// initialized in the order they are written.
        /// </summary>
        private static AudioEngine engine = new AudioEngine(@"Content/Audio/Transformer.xgs");
        private static WaveBank waveBank = new WaveBank(engine, @"Content/Audio/Tr Wave Bank.xwb");
        private static SoundBank soundBank = new SoundBank(engine, @"Content/Audio/Tr Sound Bank.xsb");

        public static void Update()
        {
            engine.Update();
        }

        public static void Play(String cueName)
        {
            soundBank.PlayCue(cueName);
        }
    }
}
