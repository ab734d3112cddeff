/*
 * Serializable pair of a scene object and its IslandObjectConfig. GetTarget returns null when the
 * target, its IIslandObject component, or a MonoBehaviour behind that component is missing.
 */
using System;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace IslandGeneration
{
    [Serializable]
    public class IslandObjectEntry
    {
        [SerializeField] private GameObject _target;
        [SerializeField] private IslandObjectConfig _config;

        public MonoBehaviour GetTarget()
        {
            return _target == null ? null : _target.GetComponent<IIslandObject>() as MonoBehaviour;
        }

        public IslandObjectConfig GetConfig()
        {
            return _config;
        }
    }
}
