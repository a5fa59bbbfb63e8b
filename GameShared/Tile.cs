/*
 * Holds one neighbourhood pattern for choosing tile sprites: each of the eight cells around a
 * position is required filled, required empty, or ignored. Check tests a position against a list
 * of filled cells. The road, water and building builders each keep an ordered list of these
 * patterns and use the first match. Ids holds one sprite id, or several for the building builder
 * to pick from.
 */
using System.Collections.Generic;
using VikingEngine;

namespace GameShared
{
	/// <summary>
	/// 0: Empty, 1: Filled, 2: Don't care
	/// </summary>
	class Tile
	{
		private readonly int lu;
		private readonly int u;
		private readonly int ru;
		private readonly int r;
		private readonly int rd;
		private readonly int d;
		private readonly int ld;
		private readonly int l;
		public int[] Ids { get; private set; }

		public Tile (int[] ids, 
					int lu, int u, int ru, 
					int r,        int rd, 
					int d,  int ld,        int l)
		{
			Ids = ids;
			this.lu = lu; this.u = u; this.ru = ru;
			this.r = r; this.rd = rd;
			this.d = d; this.ld = ld;
			this.l = l;
		}

		public Tile (int id,
					int lu, int u, int ru,
					 int r,        int rd,
					int d,  int ld,        int l)
		{
			Ids = new[] { id };
			this.lu = lu; this.u = u; this.ru = ru;
			this.r = r; this.rd = rd;
			this.d = d; this.ld = ld;
			this.l = l;
		}

		public bool Check (List<Vector2> all, Vector2 position)
		{
			// == binds tighter than || and groups left to right, so this reads l == 2 || ((l == 1)
			// == contains). A 1 needs the cell in all, while 0, or any value other than 1 and 2,
			// needs it absent. Each Contains walks the whole list.
			bool resultL = l == 2 || l == 1 == all.Contains(position + Vector2.Left);
			bool resultR = r == 2 || r == 1 == all.Contains(position + Vector2.Right);
			bool resultU = u == 2 || u == 1 == all.Contains(position + Vector2.Up);
			bool resultD = d == 2 || d == 1 == all.Contains(position + Vector2.Down);

			bool resultLU = lu == 2 || lu == 1 == all.Contains(position + Vector2.Left + Vector2.Up);
			bool resultLD = ld == 2 || ld == 1 == all.Contains(position + Vector2.Left + Vector2.Down);
			bool resultRU = ru == 2 || ru == 1 == all.Contains(position + Vector2.Right + Vector2.Up);
			bool resultRD = rd == 2 || rd == 1 == all.Contains(position + Vector2.Right + Vector2.Down);

			if (resultL && resultR && resultU && resultD && resultLU && resultLD && resultRU && resultRD)
			{
				return true;
			}
			return false;
		}
	}
}
