/*
 * Converts a game object and its network components to JSON and applies such JSON back onto an
 * object. Serialize writes the object's identity, name, tags, active flag and scene name, plus a
 * map from each network component's ID to its type name and data. Deserialize uses that map in
 * three ways: it removes local network components the JSON lacks, updates those it shares, and
 * creates the rest by type name. It then gives every component in the map the manager.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using VikingEngine.Network.Components;
using VikingEngine.Network.Manager;

namespace VikingEngine.Network
{
    public static class GameObjectSerializer
    {
        public static JObject Serialize(this GameObject gameObject)
        {
            var componentsDict = new Dictionary<string, JObject>();
            foreach (Component comp in gameObject.AllComponents)
            {
                if (comp is NetworkComponent networkComp)
                {
                    // The assembly-qualified type name lets Deserialize resolve the type with
                    // Type.GetType on the receiving side.
                    componentsDict.Add(networkComp.ID.ToString(), JsonHelper.Json.Make
                        ("type", networkComp.GetType().AssemblyQualifiedName,
                         "data", networkComp.SerializeComponent()));
                }
            }

            return JsonHelper.Json.Make
                ("id", gameObject.ID,
                 "name", gameObject.Name,
                 "tags", gameObject.Tags,
                 "active", gameObject.Active,
                 "scene_name", gameObject.Scene?.name ?? "",
                 "components", JsonHelper.Json.Make(componentsDict));
        }

        public static void Deserialize(this GameObject gameObject, JObject json, NetworkManager manager)
        {
            (bool success, Guid id, string name, string[] tags, bool active, string sceneName, Dictionary<string, JObject> components) =
                JsonHelper.Json.Unmake<Guid, string, string[], bool, string, Dictionary<string, JObject>>
                (json, "id", "name", "tags", "active", "scene_name", "components");

            // If any field is missing or malformed, the object is left unchanged.
            if (!success) return;

            // The ID is written through the private field so the local object takes the sender's
            // identity, and later syncs can find it by ID.
            typeof(GameObject).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gameObject, id);
            gameObject.Name = name;
            gameObject.Active = active;

            foreach (string tag in gameObject.Tags) gameObject.RemoveTag(tag);
            foreach (string tag in tags) gameObject.AddTag(tag);
            // When the scene name differs, the object leaves its current scene. If no scene has
            // the new name, it ends up in none.
            if (gameObject.Scene?.name != sceneName)
            {
                gameObject.Scene?.RemoveGameObject(gameObject);
                manager.game.Scenes.FirstOrDefault(s => s.name == sceneName)?.AddGameObject(gameObject);
            }

            var networkComponents = new Dictionary<string, NetworkComponent>();
            foreach (Component comp in gameObject.AllComponents)
            {
                if (comp is NetworkComponent networkComp)
                {
                    // Components are matched by ID string, the same key Serialize writes.
                    if (!components.ContainsKey(networkComp.ID.ToString()))
                    {
                        gameObject.RemoveComponent(comp);
                    }
                    else
                    {
                        networkComponents.Add(networkComp.ID.ToString(), networkComp);
                    }
                }
            }

            foreach (KeyValuePair<string, JObject> component in components)
            {
                (bool componentSuccess, string type, JObject data) =
                    JsonHelper.Json.Unmake<string, JObject>(component.Value, "type", "data");

                // A component entry without both type and data is skipped, and the rest still
                // apply.
                if (!componentSuccess) continue;

                NetworkComponent networkComp = null;
                if (!networkComponents.ContainsKey(component.Key))
                {
                    Type componentType = Type.GetType(type);
                    // Unresolvable, abstract or non-network types are skipped rather than failing
                    // the whole object.
                    if (componentType == null || componentType.IsAbstract || !typeof(NetworkComponent).IsAssignableFrom(componentType)) continue;
                    // The instance is created without running any constructor, so constructors
                    // with parameters, such as the collider syncers', are skipped. Only
                    // NetworkComponent's parameterless constructor then runs on it, and subclass
                    // fields start at their defaults.
                    networkComp = FormatterServices.GetUninitializedObject(componentType) as NetworkComponent;
                    typeof(NetworkComponent).GetConstructor(Type.EmptyTypes).Invoke(networkComp, null);
                    gameObject.AddComponent(networkComp);
                }
                else
                {
                    networkComp = networkComponents[component.Key];
                }

                networkComp.DeserializeComponent(data);
                // The manager is set after the data is applied, on new and existing components
                // alike.
                typeof(NetworkComponent).GetField("_manager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(networkComp, manager);
            }
        }
    }
}
