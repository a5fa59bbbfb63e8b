/*
 * Puts all three chat components on one object, because ChatInput looks up ChatHandler and
 * ChatClientHandler on its own object.
 */
using Client.Components;
using VikingEngine;

namespace Client
{
	class ChatHandlerBuilder : GameObjectBuilder
	{
		public override GameObject Build()
		{
			GameObject obj = new GameObject();
			obj.AddComponent(new ChatClientHandler());
			obj.AddComponent(new ChatHandler());
			obj.AddComponent(new ChatInput());
			return obj;
		}
	}
}
