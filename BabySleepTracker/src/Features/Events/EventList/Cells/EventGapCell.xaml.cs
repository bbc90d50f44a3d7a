/*
 * Picks a theme-dependent, mostly transparent colour from a LightDarkModel, and hosts a cell whose
 * markup binds padding and gap text once from an EventGapCellItem.
 */
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.XamlConverters;
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventList.Cells;

public class TestConverter : GenericConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value that is not a LightDarkModel throws here.
        var model = (LightDarkModel)value;

        // Alpha 16 of 255 gives about 6% opacity, and 48 gives about 19%.
        return ThemeHelper.IsLightTheme ? model.Light.WithAlpha((byte)16) : model.Dark.WithAlpha((byte)48);
    }
}

public partial class EventGapCell : ContentView
{
    public EventGapCell()
    {
		InitializeComponent();
	}
}
