namespace VikingEngine
{
    /// <summary>
    /// A sound by its asset name, with the volume (0 to 1) to play it at.
    /// </summary>
    public class AudioClip
    {
        public string Name { get; }
        public float Volume { get; }
        public bool Loop { get; }

        public AudioClip(string name, float volume, bool loop = false)
        {
            Name = name;
            Volume = volume;
            Loop = loop;
        }
    }
}
