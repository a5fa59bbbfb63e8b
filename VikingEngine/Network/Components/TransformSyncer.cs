/*
 * Mirrors the owning GameObject's transform: position, rotation and size as five floats. Unlike
 * the other syncers it always writes a full object. A read that fails leaves the transform
 * untouched instead of removing anything.
 */
using Newtonsoft.Json.Linq;
using VikingEngine.Network.Manager;

namespace VikingEngine.Network.Components
{
	public class TransformSyncer : NetworkComponent
	{
		protected override JObject Serialize()
		{
			return JsonHelper.Json.Make(
				"Position_x", GameObject.Transform.Position.X,
				"Position_y", GameObject.Transform.Position.Y,
				"Rotation", GameObject.Transform.Rotation,
				"Size_x", GameObject.Transform.Size.X,
				"Size_y", GameObject.Transform.Size.Y
				);
		}

		protected override void DeserializeConstructor(JObject json)
		{
			// All five values must be present for any of them to be applied, so a partial payload
			// changes nothing.
			var (success, posX, posY, rot, sizeX, sizeY) = JsonHelper.Json.Unmake<float, float, float, float, float>(json, "Position_x", "Position_y", "Rotation", "Size_x", "Size_y");
			if (success)
			{
				GameObject.Transform.Position = new Vector2(posX, posY);
				GameObject.Transform.Rotation = rot;
				GameObject.Transform.Size = new Vector2(sizeX, sizeY);
			}
		}
	}
}
