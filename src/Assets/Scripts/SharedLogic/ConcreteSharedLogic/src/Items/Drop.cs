/*
 * Drop table: a list of DropItem entries that starts empty.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class Drop
    {
        public List<DropItem> Items { get; set; } = new List<DropItem>();
    }
}
