using System;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace IslandGeneration
{
    [Serializable]
    public class IslandObjectEntry
    {
        [SerializeField] private MonoBehaviour _target;
        [SerializeField] private IslandObjectConfig _config;

        public MonoBehaviour GetTarget()
        {
            return _target;
        }

        public IslandObjectConfig GetConfig()
        {
            return _config;
        }
    }
}
