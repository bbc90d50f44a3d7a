/*
 * Grid code-behind whose markup lays out one tappable tile per stats item; the constructor only
 * loads that markup.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Size = Xamarin.Forms.Size;

namespace BabySleepTracker.Infrastructure.Controls.Stats;

public partial class MultiStatsCell : Grid
{
    public MultiStatsCell()
    {
        // Without this call, none of the markup's padding, spacing, height or tile template is
        // applied.
        InitializeComponent();
    }
}
