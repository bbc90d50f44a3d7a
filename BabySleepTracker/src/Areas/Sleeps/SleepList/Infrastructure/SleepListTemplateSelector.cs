/*
 * Chooses the cell view for each sleep-list row by the item's runtime type, covering sleep, wake,
 * planning, time, border, statistics and header rows. Each template is built once with the
 * selector, and that same instance is returned for every matching item.
 */
using BabySleepTracker.Areas.Sleeps.SleepList.Cells;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Infrastructure
{
	public sealed class SleepListTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// These are fields rather than built per call, so repeated lookups for one item kind
		/// always return one shared template.
		/// </summary>
		private readonly DataTemplate _sleepTemplate = new DataTemplate(typeof(SleepCell));
		private readonly DataTemplate _wakeTemplate = new DataTemplate(typeof(WakeCell));
		private readonly DataTemplate _phoneHeader = new DataTemplate(typeof(SleepStatsHeaderCell));
		private readonly DataTemplate _tabletHeader = new DataTemplate(typeof(ListHeaderCell));
		private readonly DataTemplate _statsTemplate = new DataTemplate(typeof(SingleStatsCell));
		private readonly DataTemplate _statsMultiTemplate = new DataTemplate(typeof(MultiStatsCell));
		private readonly DataTemplate _timeTemplate = new DataTemplate(typeof(TimeCell));
		private readonly DataTemplate _planningSleepTemplate = new DataTemplate(typeof(PlanningSleepCell));
		private readonly DataTemplate _nowBorderTemplate = new DataTemplate(typeof(NowBorderCell));
		private readonly DataTemplate _dayBorderTemplate = new DataTemplate(typeof(DayBorderCell));

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// Arms are tried in order and the first matching type wins; a null item or an unlisted
			// type falls to default, a null template.
			return item switch
			{
				SleepCellItem => _sleepTemplate,
				TabletHeaderItem => _tabletHeader,
				WakeCellItem => _wakeTemplate,
				PhoneHeaderItem => _phoneHeader,
				SingleStatsCellItem => _statsTemplate,
				MultiStatsCellItem => _statsMultiTemplate,
				SleepListTimeItem => _timeTemplate,
				DayBorderCellItem => _dayBorderTemplate,
				PlanningSleepCellItem => _planningSleepTemplate,
				NowBorderCellItem => _nowBorderTemplate,
				_ => default
			};
		}
	}
}
