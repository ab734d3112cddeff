/*
 * Keeps one IslandInfo per scene name, created on first request, and records changes to object
 * state, including when renewable objects are marked dead.
 */
using System.Collections.Generic;
using SharedLogic.SharedLogic.src.Core;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class IslandObjectsModule
    {
        private readonly Dictionary<string, IslandInfo> _islands = new Dictionary<string, IslandInfo>();

        public IslandInfo GetIslandInfo(string scene)
        {
            IslandInfo info;
            if (!_islands.TryGetValue(scene, out info))
            {
                info = new IslandInfo();
                _islands[scene] = info;
            }
            return info;
        }

        public void UpdateObjectInfo(string scene, int index, IslandObject obj, bool renewable)
        {
            var info = GetIslandInfo(scene);
            info.Objects[index] = obj;
            // An alive object loses any renew timestamp. A dead renewable object gets the current
            // time, overwriting any earlier time. A dead non-renewable object leaves the
            // timestamps untouched.
            if (obj.IsAlive)
            {
                info.RenewableObjectsTimestamps.Remove(index);
            }
            else if (renewable)
            {
                info.RenewableObjectsTimestamps[index] = SharedTime.GetTimestamp(true);
            }
        }
    }
}
