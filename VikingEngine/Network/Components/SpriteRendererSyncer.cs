/*
 * Mirrors a SpriteRenderer's sprite name, layer, RGBA colour, sprite effect and source rectangle
 * between peers. It uses the same pattern as the physics syncer: an empty object stands for no
 * renderer. A read that succeeds creates the renderer on demand, and a read that fails removes it.
 */
using System;
using Newtonsoft.Json.Linq;

namespace VikingEngine.Network.Components
{
    public class SpriteRendererSyncer : NetworkComponent
    {
        SpriteRenderer spriteRenderer;

        public SpriteRendererSyncer(SpriteRenderer target)
        {
            spriteRenderer = target;
        }

        protected override JObject Serialize()
        {
            // A null Sprite is sent as an empty string. The colour goes as four separate byte
            // channels, the sprite effect as its enum member name, and the rectangle as four ints.
            return spriteRenderer != null ? JsonHelper.Json.Make(
                "Sprite", spriteRenderer.Sprite ?? "",
                "Layer", spriteRenderer.Layer,
                "Color_r", spriteRenderer.Color.r,
                "Color_g", spriteRenderer.Color.g,
                "Color_b", spriteRenderer.Color.b,
                "Color_a", spriteRenderer.Color.a,
                "SpriteEffects", spriteRenderer.SpriteEffect.ToString(),
                "SourceRectangle_x", spriteRenderer.SourceRectangle.X,
                "SourceRectangle_y", spriteRenderer.SourceRectangle.Y,
                "SourceRectangle_width", spriteRenderer.SourceRectangle.Width,
                "SourceRectangle_height", spriteRenderer.SourceRectangle.Height
                ) : JsonHelper.Json.Make();
        }

        protected override void DeserializeConstructor(JObject json)
        {
            // The type arguments and key names are matched by position, so Layer must stay a float
            // and the colour channels must stay bytes to agree with what Serialize writes.
            var (success, sprite, layer, r, g, b, a, sprEff, source_x, source_y, source_w, source_h) =
                JsonHelper.Json.Unmake<
                    string,
                    float,
                    byte, byte, byte, byte,
                    string,
                    int, int, int, int>(json,
                    "Sprite",
                    "Layer",
                    "Color_r", "Color_g", "Color_b", "Color_a",
                    "SpriteEffects",
                    "SourceRectangle_x", "SourceRectangle_y", "SourceRectangle_width", "SourceRectangle_height");
            if (success)
            {
                // The receiver adds its own SpriteRenderer when the payload has one and it does
                // not.
                if (spriteRenderer == null) spriteRenderer = GameObject.AddComponent(new SpriteRenderer());
                spriteRenderer.Sprite = sprite;
                spriteRenderer.Layer = layer;
                spriteRenderer.Color = new Color(r, g, b, a);
                // Enum.Parse throws when the string is not a member name of SpriteEffects, so the
                // names on both sides must match.
                spriteRenderer.SpriteEffect = Enum.Parse<SpriteRenderer.SpriteEffects>(sprEff);
                spriteRenderer.SourceRectangle = new Rectangle(source_x, source_y, source_w, source_h);
            }
            else
            {
                // Reached when the sender had no renderer and wrote an empty object.
                if (spriteRenderer != null)
                {
                    GameObject.RemoveComponent(spriteRenderer);
                    spriteRenderer = null;
                }
            }

        }
    }
}
