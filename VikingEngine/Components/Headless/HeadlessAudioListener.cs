/*
 * AudioListener subtype that adds no behavior and only calls the base constructor.
 */
namespace VikingEngine.Components.Headless
{
	public class HeadlessAudioListener : AudioListener
	{
		public HeadlessAudioListener() : base() { }
	}
}
