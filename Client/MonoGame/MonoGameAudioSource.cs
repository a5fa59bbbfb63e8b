/*
 * Plays sounds through MonoGame's SoundEffect. Decoded effects sit in one static cache shared by
 * every source and are loaded once per name from Content/<name>.wav. Each source keeps its own
 * named clips and a map from the ids it hands out to live instances. Play finds the clip, loads
 * the effect, starts an instance and files it under a new id, which Pause, Resume and Stop then
 * look up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;

namespace VikingEngine.MonoGame
{
    /// <summary>
    /// Plays WAV files under Content/ with SoundEffect; a sound without a file, or a machine
    /// without sound, stays silent.
    /// </summary>
    class MonoGameAudioSource : Components.AudioSource
    {
        private static readonly Dictionary<string, SoundEffect> effects = new Dictionary<string, SoundEffect>();
        private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        private readonly Dictionary<int, SoundEffectInstance> playing = new Dictionary<int, SoundEffectInstance>();
        private int nextId;

        private static SoundEffect Load(string name)
        {
            if (!effects.TryGetValue(name, out var effect))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Content", name + ".wav");
                try { if (File.Exists(file)) effect = SoundEffect.FromFile(file); }
                catch (Exception e) { Console.WriteLine($"Sound '{name}' could not be loaded: {e.Message}"); }
                // A missing or unreadable file caches null too, so that name is neither looked for
                // nor reported again and stays silent.
                effects[name] = effect;
            }
            return effect;
        }

        public override void AddAudioClip(string name, AudioClip audioClip) => clips[name] = audioClip;

        public override void Clear()
        {
            Stop();
            clips.Clear();
        }

        /// <summary>
        /// A name with no added clip plays the asset of that name at full volume without looping.
        /// </summary>
        public override int Play(string name) => Play(clips.TryGetValue(name, out var clip) ? clip : new AudioClip(name, 1));

        public override int Play(AudioClip audioClip)
        {
            // The id is taken even when nothing plays, so each call returns a distinct id; Pause,
            // Resume and Stop with an id that never started do nothing.
            int id = nextId++;
            var effect = Load(audioClip.Name);
            if (effect == null) return id;
            try
            {
                var instance = effect.CreateInstance();
                instance.Volume = audioClip.Volume;
                instance.IsLooped = audioClip.Loop;
                instance.Play();
                playing[id] = instance;
            }
            catch (Exception e) { Console.WriteLine($"Sound '{audioClip.Name}' could not be played: {e.Message}"); }
            return id;
        }

        public override void Pause() { foreach (var id in playing.Keys) Pause(id); }
        public override void Pause(int id) { if (playing.TryGetValue(id, out var i)) i.Pause(); }
        public override void Resume() { foreach (var id in playing.Keys) Resume(id); }
        public override void Resume(int id) { if (playing.TryGetValue(id, out var i)) i.Resume(); }
        /// <summary>
        /// The keys are copied first because Stop(id) removes entries while the loop runs.
        /// </summary>
        public override void Stop() { foreach (var id in new List<int>(playing.Keys)) Stop(id); }

        public override void Stop(int id)
        {
            if (!playing.TryGetValue(id, out var instance)) return;
            instance.Stop();
            // An instance stays in playing, even after a one-shot sound ends, until Stop removes
            // and disposes it here.
            instance.Dispose();
            playing.Remove(id);
        }
    }
}
