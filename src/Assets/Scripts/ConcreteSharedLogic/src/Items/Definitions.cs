/*
 * Loads all game definitions from the Definitions text asset in Resources on first access, then
 * serves them by id or by type. The JSON root is an object of named sections, and each section is
 * an array whose elements are deserialized into the type mapped to that section's name. Item
 * entries that have a Durability property become WeaponItem. Every definition goes into one list,
 * and those with an Id also go into an id map, where a later duplicate id replaces an earlier one.
 * If the asset is missing, both collections stay empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using ConcreteSharedLogic.Modules;
using SharedLogic.ConcreteSharedLogic.src.Items;
using UnityEngine;

namespace ConcreteSharedLogic.src.Items
{
    public static class Definitions
    {
        private static readonly Dictionary<string, Type> SectionTypes = new Dictionary<string, Type>
        {
            { "items", typeof(GameItem) },
            { "recipes", typeof(CraftRecipe) },
            { "buildings", typeof(BuildingDef) },
            { "mobs", typeof(MobsDef) },
            { "drops", typeof(Drop) },
            { "islands", typeof(Island) },
            { "quests", typeof(Quest) }
        };

        private static List<object> _all;
        private static Dictionary<string, object> _byId;

        /// <summary>
        /// Returns null for a null id, an unknown id, or a definition of another type, because the
        /// cast uses as.
        /// </summary>
        public static T Get<T>(string id) where T : class
        {
            Load();
            object definition;
            if (id != null && _byId.TryGetValue(id, out definition))
            {
                return definition as T;
            }
            return null;
        }

        public static IEnumerable<T> GetAll<T>()
        {
            Load();
            return _all.OfType<T>();
        }

        public static IIslandSpawnable GetIIslandSpawnable(string id)
        {
            return Get<IIslandSpawnable>(id);
        }

        private static void Load()
        {
            if (_all != null)
            {
                return;
            }
            var all = new List<object>();
            var byId = new Dictionary<string, object>();
            var asset = Resources.Load<TextAsset>("Definitions");
            if (asset != null)
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                options.Converters.Add(new JsonStringEnumConverter());
                using (var document = JsonDocument.Parse(asset.text))
                {
                    foreach (var section in document.RootElement.EnumerateObject())
                    {
                        foreach (var element in section.Value.EnumerateArray())
                        {
                            // A section name missing from SectionTypes throws KeyNotFoundException
                            // here, which aborts the load.
                            var type = SectionTypes[section.Name];
                            if (type == typeof(GameItem) && element.TryGetProperty("Durability", out _))
                            {
                                type = typeof(WeaponItem);
                            }
                            var definition = element.Deserialize(type, options);
                            all.Add(definition);
                            JsonElement id;
                            if (element.TryGetProperty("Id", out id))
                            {
                                byId[id.GetString()] = definition;
                            }
                        }
                    }
                }
            }
            // _all is assigned last because it serves as the loaded flag, so an exception earlier
            // leaves it null and the next call loads again.
            _byId = byId;
            _all = all;
        }
    }
}
