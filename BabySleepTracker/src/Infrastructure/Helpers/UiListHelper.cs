/*
 * Marks the first and the last item of a list, so rows can round or space their outer edges. A
 * single item is both first and last.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class UiListHelper
{
    public static void SetFirstAndLast(this IEnumerable<IUiListItem> items)
    {
        var list = items.ToArray();
        for (var i = 0; i < list.Length; i++)
        {
            list[i].IsFirst = i == 0;
            list[i].IsLast = i == list.Length - 1;
        }
    }
}
