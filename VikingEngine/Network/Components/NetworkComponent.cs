/*
 * Base class for components whose state and remote calls travel through a network manager. Start
 * and Update pick the Server, Local or Remote hooks by Context: Server on a server manager,
 * otherwise Local when the manager's id equals Owner and Remote when it does not. Incoming calls
 * reach RpcReceive, are queued under a lock and run at the start of the next Update, before that
 * update's hook. Subclasses register handlers with Subscribe, send calls with Invoke, and supply
 * Serialize and DeserializeConstructor, which SerializeComponent and DeserializeComponent wrap
 * with id, owner and enabled state.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using VikingEngine.Network.Manager;

namespace VikingEngine.Network.Components
{
	public abstract class NetworkComponent : Component
	{
		/// <summary>
		/// A handler gets the call's JSON payload and an estimated lag, which RpcReceive sets to
		/// half the invoker's Ping.
		/// </summary>
		protected delegate void RpcDelegate(JObject json, float estimatedLag);

		public enum ConnectionContext
		{
			Local,
			Remote,
			Server
		}

		/// <summary>
		/// Each instance starts with a fresh random id; DeserializeComponent replaces it with the
		/// sender's id so that both sides use the same one.
		/// </summary>
		private Guid _id = Guid.NewGuid();
		private Guid _owner = Guid.Empty;
		private NetworkManager _manager = null;

		/// <summary>
		/// Filled by RpcReceive and drained by Update, so every Enqueue and Dequeue goes through a
		/// lock on the queue itself.
		/// </summary>
		private Queue<Action> rpcQueue;
		private Dictionary<string, RpcDelegate> rpc;

		public NetworkComponent() : base()
		{
			rpcQueue = new Queue<Action>();
			rpc = new Dictionary<string, RpcDelegate>();
		}

		public ConnectionContext Context
		{
			get
			{
				// The server check comes first, so a server manager reports Server even when its
				// id equals Owner; Context reads Manager and so needs it set.
				if (Manager.Type == NetworkManager.NetworkManagerType.Server) return ConnectionContext.Server;
				else return Manager.id == Owner ? ConnectionContext.Local : ConnectionContext.Remote;
			}
		}

		/// <summary>
		/// Counts as initialized once either the owner or the manager has been set from outside,
		/// since neither has a public setter.
		/// </summary>
		private bool Initialized { get => Owner != Guid.Empty || Manager != null; }

		public Guid ID { get => _id; }
		public Guid Owner { get => _owner; }
		public NetworkManager Manager { get => _manager; }


		public override void Start()
		{
			if (!Initialized) throw new Exception("NetworkComponent tried to run Start before being initialized. Make sure it's initialized before start is able to run. Maybe you instantiated the NetworkComponent through traditional methods?");
			switch (Context)
			{
				case ConnectionContext.Server: ServerStart(); break;
				case ConnectionContext.Local: LocalStart(); break;
				case ConnectionContext.Remote: RemoteStart(); break;
			}
		}

		public override void Update()
		{
			if (!Initialized) throw new Exception("NetworkComponent tried to run update before being initialized. Make sure it's initialized before update is able to run. Maybe you instantiated the NetworkComponent through traditional methods?");

			// Empties the queue completely each frame, including calls that arrive while it is
			// draining.
			while (rpcQueue.Count > 0)
			{
				// Taken under the same lock as RpcReceive's Enqueue, and run outside it.
				Action next;
				lock (rpcQueue) next = rpcQueue.Dequeue();
				next.Invoke();
			}

			switch (Context)
			{
				case ConnectionContext.Server: ServerUpdate(); break;
				case ConnectionContext.Local: LocalUpdate(); break;
				case ConnectionContext.Remote: RemoteUpdate(); break;
			}
		}

		protected void Subscribe(string functionName, RpcDelegate function)
		{
			// Dictionary.Add throws on a duplicate key, so each function name can be subscribed
			// only once per component.
			rpc.Add(functionName, function);
		}

		internal void RpcReceive(string functionName, JObject json, Connection invoker)
		{
			// On a server, calls from any connection other than the owner are dropped; clients
			// accept every invoker, and unknown function names are dropped.
			if (Manager.Type == NetworkManager.NetworkManagerType.Server && invoker.id != Owner)
			{
				return;
			}
			else if (rpc.ContainsKey(functionName))
			{
				lock (rpcQueue)
				{
					// The handler is looked up again when the queued action runs; for example, a
					// Ping of 80 gives an estimated lag of 40.
					rpcQueue.Enqueue(() => rpc[functionName].Invoke(json, (float)(invoker.Ping / 2f)));
				}
			}
		}

		protected void Invoke(string functionName, JObject json, params Guid[] receivers)
		{
			Manager.InvokeRPC(functionName, ID, json, receivers);
		}

		protected virtual void ServerStart() { }
		protected virtual void ServerUpdate() { }

		protected virtual void RemoteStart() { }
		protected virtual void RemoteUpdate() { }

		protected virtual void LocalStart() { }
		protected virtual void LocalUpdate() { }


		/// <summary>
		/// Serializes the component currently.
		/// </summary>
		/// <returns>A JSON object</returns>
		public JObject SerializeComponent()
		{
			return JsonHelper.Json.Make(
				"id", ID,
				"owner", Owner,
				"enabled", Enabled,
				"data", Serialize());
		}

		/// <summary>
		/// Deserializes and sets the variables in the component.
		/// </summary>
		internal void DeserializeComponent(JObject json)
		{
			// If the read fails, nothing changes, not even the id, owner or enabled flag.
			var (success, id, owner, enabled, data) = JsonHelper.Json.Unmake<Guid, Guid, bool, JObject>(json, "id", "owner", "enabled", "data");
			if (success)
			{
				_id = id;
				_owner = owner;
				Enabled = enabled;
				DeserializeConstructor(data);
			}
		}

		protected abstract JObject Serialize();
		protected abstract void DeserializeConstructor(JObject json);
	}

}
