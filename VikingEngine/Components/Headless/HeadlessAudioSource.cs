/*
 * AudioSource whose overrides all do nothing: clips are not stored, nothing plays, pauses or
 * stops, and both Play overloads return 0, so callers get the same id for any play request.
 */
namespace VikingEngine.Components.Headless
{
	public class HeadlessAudioSource : AudioSource
	{
		public override void AddAudioClip(string name, AudioClip audioClip)
		{
			
		}

		public override void Clear()
		{
			
		}

		public override void Pause()
		{
			
		}

		public override void Pause(int id)
		{
			
		}

		public override int Play(string name)
		{
			
			return 0;
		}

		public override int Play(AudioClip audioClip)
		{
			
			return 0;
		}

		public override void Resume()
		{
			
		}

		public override void Resume(int id)
		{
			
		}

		public override void Stop()
		{
			
		}

		public override void Stop(int id)
		{
			
		}
	}
}
