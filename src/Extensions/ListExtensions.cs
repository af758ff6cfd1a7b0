using System.Collections.Generic;

namespace supervisionUI.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Determines whether the list holds no items.
        /// </summary>
        public static bool IsEmpty<T>(this List<T> list)
        {
            return list.Count == 0;
        }
    }
}
