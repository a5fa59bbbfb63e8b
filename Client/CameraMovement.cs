/*
 * Keeps the camera on the local player's object and keeps only the world tiles near the camera
 * active. Update looks for a player object owned by this client until it finds one, then eases
 * toward it each frame. The coroutine started in Start refreshes the set of active tiles every
 * quarter second.
 */
using GameShared.Components;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VikingEngine;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;

namespace Client
{
	class CameraMovement: Component
	{
		Scene worldScene;
		GameObject target;
		NetworkManagerClient Net { get => ClientGame.Net; }
		/// <summary>
		/// Used as the lerp factor per second. At 60 frames a second t is 5/60 ≈ 0.083, so each
		/// frame closes about 8% of the remaining gap.
		/// </summary>
		float moveSpeed = 5f;
		public CameraMovement(Scene worldScene)
		{
			this.worldScene = worldScene;
		}

		public override void Start() {
			StartCoroutine(WorldToggle());
			base.Start();
		}

		public override void Update()
		{
			if (target == null)
			{
				// Runs every frame while target is null, so the camera stays still until a
				// "Player" object whose owner matches Net.id is in the scene.
				var objs = worldScene.FindObjectsByTag("Player").Where(o => o.GetComponent<PlayerMovement>().Owner == Net.id).ToArray();
				if (objs.Length > 0)
				{
					target = objs.First();
				}
			}
			else
			{
				// Lerp to target.
				GameObject.Transform.Position = Vector2.Lerp(GameObject.Transform.Position, target.Transform.Position, moveSpeed * Engine.DeltaTime);
			}
		}

		IEnumerator WorldToggle() {
			// First turn all world tiles off.
			foreach (GameObject go in GameObject.Scene.FindObjectsByTag("world_tile")) {
				go.Active = false;
			}

			// Then turn all tiles within the radius on.
			while (true) {
				// Tiles within 60 units are switched on. After the 0.25 s wait, that same set is
				// switched off just before the next search, so the active area moves with the
				// camera.
				var previousActive = GameObject.Scene.FindGameObjectsWithinDistance(GameObject.Transform, 60, "world_tile");
				foreach (GameObject go in previousActive) {
					go.Active = true;
				}
				yield return new WaitSeconds(0.25f);
				foreach (GameObject go in previousActive) {
					go.Active = false;
				}
			}
		}
	}
}
