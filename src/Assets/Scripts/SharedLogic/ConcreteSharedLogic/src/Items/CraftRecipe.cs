/*
 * Recipe data used by CraftView: a product id, an output count, and required amounts keyed by id.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class CraftRecipe
    {
        public string ProductId { get; set; }
        public int Count { get; set; }
        public Dictionary<string, int> Requirements { get; set; } = new Dictionary<string, int>();
    }
}
