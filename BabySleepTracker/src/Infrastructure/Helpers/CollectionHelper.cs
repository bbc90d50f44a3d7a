/*
 * Helpers that remove every element of one type from a mixed collection and append a sequence to a
 * collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Helpers
{
	public static class CollectionHelper
	{
		public static void RemoveByType<T>(ICollection<object> collection)
		{
			// ToArray copies the matches first, so removing them does not change the collection
			// while it is being enumerated.
			foreach (var element in collection.OfType<T>().ToArray())
			{
				collection.Remove(element);
			}
		}

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				collection.Add(item);
			}
		}
	}
}
