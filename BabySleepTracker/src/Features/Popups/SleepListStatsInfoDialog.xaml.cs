/*
 * Builds a centered popup that explains a statistic's norm. The title shows the statistic's text,
 * with a detail line naming the age the norm applies to, and a label shows the norm as a range or
 * a single value. The constructor picks the formatting from the statistic's runtime type,
 * time-span or integer, and StringManager builds the strings. GetNormAgeText decides whether the
 * age line appears at all.
 */
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;

namespace BabySleepTracker.Features.Popups
{
    public partial class SleepListStatsInfoDialog : PopupBase
    {
        public SleepListStatsInfoDialog(IStatsWithNorm statsWithNorm)
        {
            InitializeComponent();

            SetContentAppearance(ctrlContent);
            ctrlTitle.Text = statsWithNorm.Text;
            ctrlTitle.Detail = GetNormAgeText(statsWithNorm);

            // Stays empty when the statistic is neither of the two handled norm types.
            string normText = string.Empty;
            if(statsWithNorm is TimeSpanStatsWithNormBase timeStatsWithNorm)
            {
                // Equal bounds collapse to one value instead of a range such as "X - X".
                if(timeStatsWithNorm.MinValue != timeStatsWithNorm.MaxValue)
                {
                    // A whole-hour minimum shows only its hour count, so 14:00 becomes "14", while
                    // 13:30 goes through GetHoursAndMinutesString.
                    var min = timeStatsWithNorm.MinValue.Minutes != 0
                           ? StringManager.GetHoursAndMinutesString(timeStatsWithNorm.MinValue)
                           : timeStatsWithNorm.MinValue.Hours.ToString();

                    var max = StringManager.GetDurationString(timeStatsWithNorm.MaxValue, false);
                    
                    normText = $"{min} - {max}";
                }
                else
                {
                    normText = StringManager.GetDurationString(timeStatsWithNorm.MaxValue, false);
                }

            }
            else if (statsWithNorm is IntStatsWithNormBase intStatsWithNorm)
            {
                // With a minimum of 2 and a maximum of 4, the text is "2 - " followed by the count
                // string for 4.
                normText = intStatsWithNorm.MinValue != intStatsWithNorm.MaxValue
                            ? $"{intStatsWithNorm.MinValue} - {StringManager.GetSleepCountString(intStatsWithNorm.MaxValue)}"
                            : StringManager.GetSleepCountString(intStatsWithNorm.MaxValue);
            }

            lblNormText.Text = normText;
        }

        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }

        private static string GetNormAgeText(IStatsWithNorm stats)
        {
            string result = string.Empty;
            bool isNorm = false;
            // Time-span statistics also need InnerValue.IsGreatThanZero() to hold before the age
            // line is shown; in every other case the detail stays empty.
            if(stats is IntStatsWithNormBase intNormStats && intNormStats.IsActive)
            {
                isNorm = true;
            }
            else if(stats is TimeSpanStatsWithNormBase timeSpanNormStats && timeSpanNormStats.IsActive && timeSpanNormStats.InnerValue.IsGreatThanZero())
            {
                isNorm = true;
            }

            if(isNorm)
            {
                // An age of zero selects the newborn wording; any positive age is inserted into
                // the Norms_NormsFor format.
                result = stats.Norm.CurrentAge > 0
                       ? string.Format(BabySleepTracker.Resources.LocalizedResources.Norms_NormsFor, StringManager.GetAgeGenitiveString(stats.Norm.CurrentAge))
                       : BabySleepTracker.Resources.LocalizedResources.Norms_NormsForNewborn;
            }

            return result;
        }
    }
}
