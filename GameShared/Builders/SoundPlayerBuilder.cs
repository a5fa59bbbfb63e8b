/*
 * Creates a bare object with an engine-provided audio source and a SoundPlayer; the source comes
 * first because SoundPlayer.Start looks it up on the same object.
 */
using GameShared.Components;
using VikingEngine;
using VikingEngine.Network.Components;

namespace GameShared.Builders
{
    class SoundPlayerBuilder : GameObjectBuilder
    {
        public override GameObject Build()
        {
            var obj = new GameObject();

            obj.AddComponent(Engine.Provider.NewAudioSource());
            obj.AddComponent(new SoundPlayer());

            return obj;
        }
    }
}
