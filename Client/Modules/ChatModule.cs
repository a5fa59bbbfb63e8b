/*
 * Pairs outgoing chat messages with the server's replies and relays incoming messages to event
 * subscribers. Each send stores its callback under a new Guid that travels as correlation_id.
 * ClientGame passes the send_message_callback reply to Callback, which runs the matching entry
 * once and then removes it.
 */
using GameShared;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;
using JsonHelper;

namespace Client.Modules
{
	public static class ChatModule
	{
		public delegate void MessageHandler(string sender, string message);
		public delegate void MessageResponseCallback(string receiver, string message, MessageResponse response);

		public static event MessageHandler OnWorldMessageReceive, OnPrivateMessageReceive;

		/// <summary>
		/// Holds one entry for each send that has not yet been answered.
		/// </summary>
		static Dictionary<Guid, MessageResponseCallback> callbacks = new Dictionary<Guid, MessageResponseCallback>();
		public static void SendPrivate(string receiver, string message, MessageResponseCallback callback)
		{
			Guid id = Guid.NewGuid();
			callbacks.Add(id, callback);

			var args = Json.Make("receiver", receiver, "message", message, "correlation_id", id);

			ClientGame.Net?.InvokeFunc("send_message", args, ClientGame.Net.ServerId);
		}
		public static void SendWorld(string message, MessageResponseCallback callback)
		{
			Guid id = Guid.NewGuid();
			callbacks.Add(id, callback);

			// An empty receiver marks a world message rather than a private one.
			var args = Json.Make("receiver", "", "message", message, "correlation_id", id);

			ClientGame.Net?.InvokeFunc("send_message", args, ClientGame.Net.ServerId);
		}

		public static void Callback(Guid guid, string receiver, string message, MessageResponse response)
		{
			// Unknown or already answered ids are ignored, so a repeated reply never runs a
			// callback twice.
			if (callbacks.ContainsKey(guid))
			{
				callbacks[guid].Invoke(receiver, message, response);
				callbacks.Remove(guid);
			}
		}
		public static void ReceivePrivate(string sender, string message)
		{
			OnPrivateMessageReceive?.Invoke(sender, message);
		}
		public static void ReceiveWorld(string sender, string message)
		{
			OnWorldMessageReceive?.Invoke(sender, message);
		}
	}
}
