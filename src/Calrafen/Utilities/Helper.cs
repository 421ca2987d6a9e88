using System;
using System.Collections.Generic;
using System.Linq;

namespace Calrafen.Utilities
{
    public static class Helper
    {
        /// <summary>
        /// Consecutive pieces of at most size items, in order. Example: 250 items in pieces of 100
        /// give 100, 100 and 50.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> items, int size)
        {
            List<T> list = items.ToList();
            for (int start = 0; start < list.Count; start += size)
            {
                yield return list.GetRange(start, Math.Min(size, list.Count - start));
            }
        }
    }
}
