/*
 * Null-tolerant collection shorthands: a dictionary that takes the first value of a repeated key
 * and skips null keys, adding an item only when there is one, an emptiness test that accepts null,
 * and IndexOf on a read-only list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class EnumerableExtensions
    {
        public static Dictionary<TKey, TValue> ToSafeDictionary<TSource, TKey, TValue>(
            this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (key is not null)
                {
                    result.TryAdd(key, valueSelector(item));
                }
            }

            return result;
        }

        /// <summary>
        /// A null item is not added.
        /// </summary>
        public static void TryAdd<T>(this ICollection<T> collection, T item)
        {
            if (item is not null)
            {
                collection.Add(item);
            }
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T>? items) => items is null || !items.Any();

        /// <summary>
        /// -1 when the item is not in the list.
        /// </summary>
        public static int IndexOf<T>(this IReadOnlyList<T> list, T item)
        {
            var comparer = EqualityComparer<T>.Default;
            for (var i = 0; i < list.Count; i++)
            {
                if (comparer.Equals(list[i], item))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
