/*
 * Drives the event list's date toolbar by refreshing the today button, the picker's tint and the
 * date label from SelectedDate whenever it changes. The picker in the markup binds SelectedDate
 * two-way, so a date picked there goes through OnPropertyChanged just like one set by the view
 * model. The tint comes from the shared day-status cache in NoteRepository, looked up by date
 * only. A date-format message re-renders the picker and label text without changing the date.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HELP = BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EventListToolbar : ToolbarWith4ButtonsBase
{
    public static readonly BindableProperty AcceptDateCommandProperty =
        BindableProperty.Create(nameof(AcceptDateCommand), typeof(ICommand),
            typeof(EventListToolbar));

    public static readonly BindableProperty SelectedDateProperty =
        BindableProperty.Create(nameof(SelectedDate),
            typeof(DateTime), typeof(EventListToolbar), DateTime.MinValue,
            BindingMode.OneWay);

    public static readonly BindableProperty IsFilterActiveProperty =
        BindableProperty.Create(nameof(IsFilterActive),
                                typeof(bool), typeof(EventListToolbar),
                                false,
                                BindingMode.OneWay);

    public EventListToolbar()
    {
        InitializeComponent();

        HELP.EventAggregator
            .Subscribe<Models.Common.EventAggregator.Settings.DateFormatChangedMessage>(this, OnDateFormatChanged);

        // Caps the picker at today so future days cannot be picked; it is set only here, so it
        // stays at the day the toolbar was built.
        picker.MaximumDate = NodaTimeHelper.Today;
    }

    public ICommand AcceptDateCommand
    {
        get => (ICommand)GetValue(AcceptDateCommandProperty);
        set => SetValue(AcceptDateCommandProperty, value);
    }

    public DateTime SelectedDate
    {
        get => (DateTime)GetValue(SelectedDateProperty);
        set => SetValue(SelectedDateProperty, value);
    }

    public bool IsFilterActive
    {
        get => (bool)GetValue(IsFilterActiveProperty);
        set => SetValue(IsFilterActiveProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        if(propertyName == nameof(SelectedDate))
        {
            btnNow.IsVisible = !NodaTimeHelper.IsToday(SelectedDate);

            // The key is SelectedDate.Date, so a time part on SelectedDate still finds the day's
            // entry; a missing key leaves dayColor null and the picker gets the default input
            // colors.
            NoteRepository.DayStatusesCache
                          .TryGetValue(SelectedDate.Date, out var dayColor);

            if(dayColor == null)
            {
                picker.SetAppThemeColor(Layouts.BorderWithTap.NormalColorProperty,
                    Colors.InputLight, Colors.InputDark);
            }
            else
            {
                picker.SetAppThemeColor(Layouts.BorderWithTap.NormalColorProperty,
                    dayColor.Light.WithAlpha(24), dayColor.Dark.WithAlpha(48));
            }

            lblDate.Date     = SelectedDate.Date;
            lblDate.DayColor = dayColor;
            lblDate.Build();
        }

        base.OnPropertyChanged(propertyName);
    }

    private void OnDateFormatChanged()
    {
        // The markup reads Format through x:Static only once, so it must be reassigned here when
        // the format changes.
        picker.Format = HELP.I18nHelper.DateShortFormat;

        lblDate.Build();
    }
}
