/*
 * Adds up counts per (action, id) pair. A missing pair starts at 0, so Kill reports of 1 and then
 * 3 for one id store 4.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class StatisticModule
    {
        private readonly Dictionary<(ActionType, string), int> _statistics = new Dictionary<(ActionType, string), int>();

        public void StoreStatitic(ActionType action, string id, int count)
        {
            int current;
            _statistics.TryGetValue((action, id), out current);
            _statistics[(action, id)] = current + count;
        }
    }
}
