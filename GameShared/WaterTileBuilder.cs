/*
 * Turns water pixels into sprite objects using the same fourteen side patterns as the road
 * builder, and puts bridges where a straight stretch of water crosses a road. Plain water is blue
 * on layer 0.5 with a rectangle collider. A bridge is white on layer 0.6, above both water and the
 * road's 0.4, and gets no collider. Build returns a list so that an unmatched pixel can yield no
 * object.
 */
using System.Collections.Generic;
using VikingEngine;

namespace GameShared
{
    class WaterTileBuilder
    {
        private List<Vector2> positions;
        /// <summary>
        /// Must hold the road pixels before Build runs; MapGenerator passes the list from its
        /// earlier Road step.
        /// </summary>
        private List<Vector2> roadPositions;
        private List<Tile> tiles;

        public WaterTileBuilder(List<Vector2> positions, List<Vector2> roadPositions)
        {
            this.positions = positions;
            this.roadPositions = roadPositions;

            // After the id, the arguments run lu, u, ru, r, rd, d, ld, l, with the diagonals
            // always don't-care. Entry 5 is water only above and below, and entry 6 is water only
            // left and right; these are the two cases that can carry a bridge.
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

        public List<GameObject> Build(Vector2 position)
        {
            List<GameObject> gameObjects = new List<GameObject>();

            foreach (var tile in tiles)
            {
                if (tile.Check(positions, position))
                {
                    // A road pixel on a vertical stretch of water (pattern 5) gets bridge sprite
                    // 15, and one on a horizontal stretch (pattern 6) gets 16. Under any other
                    // pattern, a road pixel stays plain water with a collider.
                    if(tile.Ids[0] == 5 && roadPositions.Contains(position))
					{
                        gameObjects.Add(BaseGameObject(position, "15", true));
                    }
                    else if (tile.Ids[0] == 6 && roadPositions.Contains(position))
                    {
                        gameObjects.Add(BaseGameObject(position, "16", true));
                    }
                    else
					{
                        gameObjects.Add(BaseGameObject(position, tile.Ids[0].ToString()));
                    }
                    // The first match wins; the patterns are all distinct, so water on all four
                    // sides, or on none, gives an empty list.
                    break;
                }
            }

            return gameObjects;
        }

        private static GameObject BaseGameObject(Vector2 position, string sprite, bool bridge = false)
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
                Sprite = "water/water " + sprite,
                Color = bridge ? GameColors.White : GameColors.Blue,
                Layer = bridge ? 0.6f : 0.5f,
            };
            go.AddComponent(spriteRenderer);

            if (!bridge)
            {
                var rectCollider = new RectCollider();
                go.AddComponent(rectCollider);
            }
            
            go.AddTag("world_tile");

            return go;
        }
    }
}
