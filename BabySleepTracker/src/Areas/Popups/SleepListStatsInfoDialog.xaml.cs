/*
 * Builds a centered popup that explains one sleep statistic's norm: the title shows the stat's
 * text plus an age caption, and the body shows the norm value. The constructor checks the stat's
 * concrete type, time span or integer, to format its min and max as a range or a single value. Any
 * other stat type leaves the body empty.
 */
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups
{
    public partial class SleepListStatsInfoDialog : PopupBase
    {
		public SleepListStatsInfoDialog(IStatsWithNorm statsWithNorm)
		{
			InitializeComponent();

			// ctrlContent only exists once InitializeComponent has run.
			SetContentAppearance(ctrlContent);

			ctrlTitle.Text = statsWithNorm.Text;
			ctrlTitle.Detail = GetNormAgeText(statsWithNorm);

			var normText = string.Empty;

			if (statsWithNorm is TimeSpanStatsWithNormBase timeSpanStats)
			{
				if (timeSpanStats.MinValue != timeSpanStats.MaxValue)
				{
					// A minimum with zero minutes shows only the bare hour number, e.g. MinValue
					// 10:00 gives "10". Only the maximum carries the nominative wording.
					var minValueString = timeSpanStats.MinValue.Minutes != 0 ? StringManager.GetHoursAndMinutesString(timeSpanStats.MinValue) : timeSpanStats.MinValue.Hours.ToString();
					var maxValueString = StringManager.GetHoursAndMinutesNominativeString(timeSpanStats.MaxValue);
					normText = $"{minValueString} - {maxValueString}";
				}
				else
					normText = StringManager.GetHoursAndMinutesNominativeString(timeSpanStats.MaxValue);
			}
			else if (statsWithNorm is IntStatsWithNormBase intStats)
			{
				// As with time spans, the minimum is a bare number and only the maximum gets the
				// sleep-count wording.
				normText = intStats.MinValue != intStats.MaxValue ? $"{intStats.MinValue} - {StringManager.GetSleepCountString(intStats.MaxValue)}" : StringManager.GetSleepCountString(intStats.MaxValue);
			}

			lblNormText.Text = normText;
		}

		protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;

		private static string GetNormAgeText(IStatsWithNorm stats)
		{
			var normAge = string.Empty;
			var isValidNormForAgeExisting = false;

			// && binds tighter than ||, so the InnerValue check applies only to the time-span
			// case. An active integer stat qualifies on its own.
			if ((stats as IntStatsWithNormBase)?.IsActive == true || (stats as TimeSpanStatsWithNormBase)?.IsActive == true && (stats as TimeSpanStatsWithNormBase).InnerValue.IsGreatThanZero())
				isValidNormForAgeExisting = true;

			if (isValidNormForAgeExisting)
				normAge = stats.CurrentAge > 0 ? string.Format(LocalizedResources.Norms_NormsFor, StringManager.GetAgeGenitiveString(stats.CurrentAge)) : LocalizedResources.Norms_NormsForNewborn;

			return normAge;
		}
	}
}
