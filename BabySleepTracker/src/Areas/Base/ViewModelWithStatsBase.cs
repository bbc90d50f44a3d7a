/*
 * Turns a flat list of stat cells into the rows a stats list shows. Tablets always get rows of
 * three tiles. Phones get rows of two when the tiles preference is on, and otherwise the single
 * cells unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Base
{
	public abstract class ViewModelWithStatsBase : ViewModelBase
	{
		/// <summary>
		/// Each grouped cell gets Index set to its slot in its row, and the last row may hold fewer
		/// cells: seven cells on a tablet give rows of 3, 3 and 1. Empty input returns an empty
		/// collection.
		/// </summary>
		protected static IReadOnlyCollection<CellItemBase> FillStatsCollection(IReadOnlyList<SingleStatsCellItem> input)
		{
			var result = new List<CellItemBase>(input.Count);

			if (!DeviceHelper.IsPhone)
			{
				for (var i = 0; i < input.Count; i += 3)
				{
					var rowItems = new List<SingleStatsCellItem>();

					input[i].Index = 0;
					rowItems.Add(input[i]);

					var secondVm = input.ElementAtOrDefault(i + 1);
					if (secondVm is not null)
					{
						secondVm.Index = 1;
						rowItems.Add(secondVm);
					}

					var thirdVm = input.ElementAtOrDefault(i + 2);
					if (thirdVm is not null)
					{
						thirdVm.Index = 2;
						rowItems.Add(thirdVm);
					}

					result.Add(new MultiStatsCellItem(rowItems));
				}
				return result;
			}

			if (SleepListPreferences.ShowStatsAsTiles)
			{
				for (var i = 0; i < input.Count; i += 2)
				{
					var rowItems = new List<SingleStatsCellItem>();

					input[i].Index = 0;
					rowItems.Add(input[i]);

					var vm = input.ElementAtOrDefault(i + 1);
					if (vm is not null)
					{
						vm.Index = 1;
						rowItems.Add(vm);
					}

					result.Add(new MultiStatsCellItem(rowItems));
				}
			}
			else
			{
				result.AddRange(input);
			}

			return result;
		}
	}
}
