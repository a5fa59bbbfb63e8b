/*
 * Chooses a building sprite and colour for each building pixel by testing its neighbours against
 * three Tile patterns, where the first match wins. MapGenerator passes in all building pixels,
 * then calls Build once per pixel in row-by-row order, and lastDoor carries state between those
 * calls. Each result is a layer 1 sprite with a rectangle collider.
 */
using System.Collections.Generic;
using VikingEngine;

namespace GameShared
{
	class BuildingTileBuilder
	{
		private List<Vector2> all;
		private List<Tile> tiles;
		/// <summary>
		/// Only this most recent door is compared, so a door is kept from sitting directly left or
		/// right of the previous door, and of no earlier one.
		/// </summary>
		private Vector2 lastDoor;

		public BuildingTileBuilder (List<Vector2> all)
		{
			this.all = all;

			// After the id, the arguments run lu, u, ru, r, rd, d, ld, l. So the first pattern
			// needs empty above and building below, the second needs empty below, and the third
			// accepts any neighbourhood, so Build never returns null with this list.
			tiles = new List<Tile>();

			// Full
			tiles.Add(new Tile
			(
				5, 2, 0,
				2, 2, 2,
				1, 2, 2
			));

			// Interrior / Sko
			tiles.Add(new Tile
			(
				new int[] {1, 2, 3, 4, 6},
				2, 2, 2,
				2, 2, 0,
				2, 2
			));

			// Interrior / Vegger
			tiles.Add(new Tile
			(
				new int[] {1, 2, 3, 4},
				2, 2, 2,
				2, 2, 2,
				2, 2
			));
		}

		public GameObject Build (Vector2 position)
		{
			GameObject gameObject = null;

			foreach (var tile in tiles)
			{
				if (tile.Check(all, position))
				{
					if (tile.Ids.Length == 1)
					{
						gameObject = BaseGameObject
						(
							position,
							tile.Ids[Rng.NextInt(0, tile.Ids.Length)].ToString(),
							GameColors.Red
						);
					}
					else if (tile.Ids.Length == 5)
					{
						var id = tile.Ids[Rng.NextInt(0, tile.Ids.Length)];

						// When 6 is drawn, it becomes a brown door unless lastDoor is a side
						// neighbour; otherwise the pick is redrawn without 6.
						if (id == 6 && lastDoor != position + Vector2.Left && lastDoor != position + Vector2.Right)
						{
							gameObject = BaseGameObject
							(
								position,
								id.ToString(),
								GameColors.Brown
							);

							lastDoor = position;
						}
						else
						{
							gameObject = BaseGameObject
							(
								position,
								tile.Ids[Rng.NextInt(0, tile.Ids.Length - 1)].ToString(),
								GameColors.White
							);
						}
					}
					else
					{
						gameObject = BaseGameObject
						(
							position,
							tile.Ids[Rng.NextInt(0, tile.Ids.Length)].ToString(),
							GameColors.White
						);
					}
					break;
				}
			}

			return gameObject;
		}

		private static GameObject BaseGameObject (Vector2 position, string sprite, Color color)
		{
			var go = new GameObject
			{
				Transform =
				{
					Position = position,
				},
			};
			var spriteRenderer = new SpriteRenderer
			{
                Sprite = "building/building " + sprite,
				Color = color,
				Layer = 1f,
			};
			go.AddComponent(spriteRenderer);

			var rectCollider = new RectCollider();
			go.AddComponent(rectCollider);
			go.AddTag("world_tile");

			return go;
		}
	}
}
