/*
 * Serializable config for an island object. Its hash combines every field, and IslandGenerator
 * compares it with saved state.
 */
using System;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    [Serializable]
    public class IslandObjectConfig
    {
        public string ConfigID;
        public int ObjectID;
        public string DropID;
        public bool IsRenewable;
        public long TimeToRenew;

        public int ComputeHash()
        {
            // Starts at 17 and multiplies by 31 before each field is added. The arithmetic wraps
            // on overflow in C#'s default unchecked context.
            var hash = 17;
            hash = hash * 31 + GetStableHash(ConfigID);
            hash = hash * 31 + ObjectID;
            hash = hash * 31 + GetStableHash(DropID);
            hash = hash * 31 + (IsRenewable ? 1 : 0);
            hash = hash * 31 + TimeToRenew.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Built from the characters instead of string.GetHashCode, which can differ between runs
        /// in .NET. Null and "" both give 0, and "ab" gives 97*31+98 = 3105.
        /// </summary>
        private static int GetStableHash(string text)
        {
            var hash = 0;
            if (text != null)
            {
                foreach (var c in text)
                {
                    hash = hash * 31 + c;
                }
            }
            return hash;
        }
    }
}
