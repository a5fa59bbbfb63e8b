/*
 * Turns the road pixels from MapGenerator into sprite objects on layer 0.4. Each pixel is matched
 * against fourteen Tile patterns, and the first hit's id is used as the sprite number. The list
 * passed in is the neighbour lookup for every Build call.
 */
using System.Collections.Generic;
using VikingEngine;

namespace GameShared
{
	/// <summary>
	/// Picks one road sprite for each road pixel from which of its four side neighbours are road.
	/// </summary>
	class RoadTileBuilder
	{
		private List<Vector2> all;
		private List<Tile> tiles;

		public RoadTileBuilder (List<Vector2> all)
		{
			this.all = all;

			// After the id, the arguments run lu, u, ru, r, rd, d, ld, l. Every pattern leaves the
			// diagonals as don't-care and fixes the four sides, so entry 1 wants road to the right
			// and below, and none above or to the left.
			tiles = new List<Tile>();

			// Sko start
			tiles.Add(new Tile
			(
				1, 2, 0,
				2, 1, 2,
				1, 2, 0
			));
			tiles.Add(new Tile
			(
				2, 2, 0,
				2, 0, 2,
				1, 2, 1
			));
			tiles.Add(new Tile
			(
				3, 2, 1,
				2, 0, 2,
				0, 2, 1
			));
			tiles.Add(new Tile
			(
				4, 2, 1,
				2, 1, 2,
				0, 2, 0
			));

			// Disse har vi
			tiles.Add(new Tile
			(
				5, 2, 1,
				2, 0, 2,
				1, 2, 0
			));
			tiles.Add(new Tile
			(
				6, 2, 0,
				2, 1, 2,
				0, 2, 1
			));
			tiles.Add(new Tile
			(
				7, 2, 1,
				2, 1, 2,
				1, 2, 0
			));
			tiles.Add(new Tile
			(
				8, 2, 0,
				2, 1, 2,
				1, 2, 1
			));
			tiles.Add(new Tile
			(
				9, 2, 1,
				2, 0, 2,
				1, 2, 1
			));
			tiles.Add(new Tile
			(
				10, 2, 1,
				2, 1, 2,
				0, 2, 1
			));
			// Sko slutt

			// Half
			tiles.Add(new Tile
			(
				11, 2, 0,
				2, 0, 2,
				1, 2, 0
			));
			tiles.Add(new Tile
			(
				12, 2, 0,
				2, 0, 2,
				0, 2, 1
			));
			tiles.Add(new Tile
			(
				13, 2, 1,
				2, 0, 2,
				0, 2, 0
			));
			tiles.Add(new Tile
			(
				14, 2, 0,
				2, 1, 2,
				0, 2, 0
			));
		}

		/// <summary>
		/// The fourteen side patterns are all different, so at most one matches. A pixel with road
		/// on all four sides, or on none, matches nothing and gets null, which MapGenerator skips.
		/// Road only above and below gives "road/road 5".
		/// </summary>
		public GameObject Build (Vector2 position)
		{
			GameObject gameObject = null;

			foreach (var tile in tiles)
			{
				if (tile.Check(all, position))
				{
					gameObject = BaseGameObject(position, tile.Ids[0].ToString());
					break;
				}
			}

			return gameObject;
		}

		private static GameObject BaseGameObject (Vector2 position, string sprite)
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
                Sprite = "road/road " + sprite,
                Color = GameColors.LighterPurple,
                Layer = 0.4f,
			};
			go.AddComponent(spriteRenderer);
			go.AddTag("world_tile");

			return go;
		}
	}
}
