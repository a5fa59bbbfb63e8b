namespace VikingEngine.Components
{
    /// <summary>
    /// Plays sounds by name. Play gives an id for Pause, Resume and Stop of that one sound; the
    /// calls without an id act on every sound.
    /// </summary>
    public abstract class AudioSource : Component
    {
        public abstract void AddAudioClip(string name, AudioClip audioClip);
        public abstract void Clear();
        public abstract void Pause();
        public abstract void Pause(int id);
        public abstract int Play(string name);
        public abstract int Play(AudioClip audioClip);
        public abstract void Resume();
        public abstract void Resume(int id);
        public abstract void Stop();
        public abstract void Stop(int id);
    }

    public class AudioListener : Component
    {
        public AudioListener() : base() { }
    }
}
