/*
 * Gates keyboard queries: while ChatMode is set, each wrapper returns false instead of asking
 * Engine.Input, so chat typing does not reach game controls.
 */
using VikingEngine;

namespace GameShared
{
	public static class ChatRespectingInput
	{
		public static bool ChatMode { get; set; }

		public static void Setup()
		{
			// Setup only clears the flag; nothing here sets it back.
			ChatMode = false;
		}

		public static bool Key(params VikingEngine.Keys[] keys)
		{
			if (ChatMode) return false;
			return Engine.Input.Key(keys);
		}

		public static bool KeyDown(params VikingEngine.Keys[] keys)
		{
			if (ChatMode) return false;
			return Engine.Input.KeyDown(keys);
		}

		public static bool KeyAny()
		{
			if (ChatMode) return false;
			return Engine.Input.KeyAny();
		}

		public static bool KeyUp(params VikingEngine.Keys[] keys)
		{
			if (ChatMode) return false;
			return Engine.Input.KeyUp(keys);
		}

		public static bool KeyTurbo(params VikingEngine.Keys[] keys)
		{
			if (ChatMode) return false;
			return Engine.Input.KeyTurbo(keys);
		}
	}
}
