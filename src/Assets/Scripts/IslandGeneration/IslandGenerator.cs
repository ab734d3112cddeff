/*
 * One frame after Start, applies saved island state to the scene objects. For each entry that has
 * both an IIslandObject target and a config, it passes the config to the object together with the
 * stored state for the current scene, or with a fresh alive state.
 */
using System.Collections;
using System.Collections.Generic;
using ConcreteSharedLogic.src;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace IslandGeneration
{
    public class IslandGenerator : MonoBehaviour
    {
        [SerializeField] private List<IslandObjectEntry> _objects = new List<IslandObjectEntry>();

        private IEnumerator Start()
        {
            yield return null;

            var info = UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>()
                .GetIslandInfo(SceneNames.CurrentScene);
            foreach (var entry in _objects)
            {
                var islandObject = entry.GetTarget() as IIslandObject;
                var config = entry.GetConfig();
                if (islandObject == null || config == null)
                {
                    continue;
                }

                IslandObject state;
                // A missing entry or a hash mismatch means the saved state does not match this
                // config, so a new state is built with InventoryId -1 and the current hash.
                if (info.Objects.TryGetValue(config.ObjectID, out state) == false || state.Hash != config.ComputeHash())
                {
                    state = new IslandObject
                    {
                        Id = config.ObjectID, InventoryId = -1, IsAlive = true,
                        Hash = config.ComputeHash()
                    };
                }

                islandObject.SetState(config, state);
            }
        }
    }
}
