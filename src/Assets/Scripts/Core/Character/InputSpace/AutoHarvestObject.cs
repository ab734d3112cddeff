/*
 * Holds one static list of IAutoHarvestInput instances that is shared by all code.
 */
using System.Collections.Generic;

namespace Core.Character.InputSpace
{
    public static class AutoHarvestObject
    {
        public static List<IAutoHarvestInput> Inputs = new List<IAutoHarvestInput>();
    }
}
