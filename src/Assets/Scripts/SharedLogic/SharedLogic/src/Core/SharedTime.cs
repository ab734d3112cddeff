/*
 * Returns Time.time, the seconds since the game started, truncated to a long.
 */
using UnityEngine;

namespace SharedLogic.SharedLogic.src.Core
{
    public static class SharedTime
    {
        public static long GetTimestamp(bool synchronized)
        {
            return (long)Time.time;
        }
    }
}
