/*
 * Building data: an id, a name key, and a cost map of string keys to int amounts that starts
 * empty.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class BuildingDef
    {
        public string Id { get; set; }
        public string NameKey { get; set; }
        public Dictionary<string, int> Cost { get; set; } = new Dictionary<string, int>();
    }
}
