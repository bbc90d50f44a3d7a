/*
 * Stats, reports and norms: the stats tab, the reports screen, the norms list and editor and the
 * stats settings, each from the host's start on a week of sleeps and events entered through the
 * program's own services; then the stats rules the screens rest on.
 */
using BabySleepTracker.Features.Norms.NormsEditor;
using BabySleepTracker.Features.Norms.NormsList;
using BabySleepTracker.Features.Reports.Controls.Chart;
using BabySleepTracker.Features.Reports.Controls.Diagrams.HoursDiagram;
using BabySleepTracker.Features.Reports.Controls.Diagrams.Models;
using BabySleepTracker.Features.Reports.Pages;
using BabySleepTracker.Features.Settings.SettingsChart;
using BabySleepTracker.Features.Settings.SettingsNorms;
using BabySleepTracker.Features.Settings.SettingsShortReview;
using BabySleepTracker.Features.Settings.SettingsSleepsStats;
using BabySleepTracker.Features.Stats.Controls;
using BabySleepTracker.Features.Stats.ViewModels.Items;
using BabySleepTracker.Features.Stats.Views;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using Plugin.InAppBilling;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

public sealed class StatsTests : HostTestBase
{
    [Fact]
    public void StatsTabShowsTheWeeksSleepAndWakeStatsWithNorms()
    {
        try
        {
            StartWithChild();
            EnterWeek();
            BuyFullVersion();

            Session.Tap("Статистика");
            WaitFor<SleepStatsPage>();
            ChooseGroup("Бодрствование");
            // Each past day: wakes of 3 h, 2 h 30 min and 4 h 30 min beside 14 h of sleep.
            Shows("Бодрствование | 10 | Часов | 10 | Часов");
            Shows("Общая продолжительность сна и пробуждений | 24 | Часа | 24 | Часа");

            // The night of 10 h 30 min lies within the norm of 10 to 12 h for six months.
            ChooseGroup("Сны #2");
            StatsTextCellItem night = null;
            Session.WaitUntil(() => (night = Find<SleepStatsRootWidget>().Single().Items.OfType<StatsTextCellItem>().FirstOrDefault(x => x.StatType == "ss_night_sleep_duration")) != null);
            Assert.Equal(6, night.Data.Count(x => x.NormStatus == NormStatusEnum.Equal));

            Shows("Ночной сон | 10 | Часов | 30 | Минут");

            var stats = Find<SleepStatsRootWidget>().Single();
            ArrowsMoveThePeriod(() => (stats.StartDate, stats.EndDate), () => stats.IsInProgress);

            // Two weeks take the short cells; the mode button turns them into bars.
            var startField = Session.Screen().Split('\n').First(x => x.StartsWith("date: "))["date: ".Length..].Split(':')[0];
            Session.Type(startField, DateTime.Today.AddDays(-13).ToString("yyyy-MM-dd"));
            Shows("10 ч 30 м | 10 ч 30 м | 10 ч 30 м");
            Session.Tap("ic_mode_bar");
            Shows("Ночной сон | 10:30 | 10:30");

            Assert.Empty(Session.Errors);
        }
        finally
        {
            InAppBillingImplementation.Paid = false;
        }
    }

    [Fact]
    public void ReportsShowTheWeeksDiagramsChartTagsAndSummary()
    {
        try
        {
            StartWithChild();
            EnterWeek();
            BuyFullVersion();

            Session.Tap("Навигация");
            Session.Tap("Диаграммы");
            WaitFor<ReportsRootPage>();
            Assert.True(Session.WaitUntil(() => Find<DiagramSegmentWidget>().Any(x => x.NormalColor != Color.Transparent)));
            var diagram = Find<HoursDiagramRootWidget>().Single();
            ArrowsMoveThePeriod(() => (diagram.StartDate, diagram.EndDate), () => diagram.IsInProgress);

            Session.Tap("Плитки");
            Assert.True(Session.WaitUntil(() => Find<DiagramSegmentWidget>().Count > 14));

            // Sleep and wake per day: day sleep, night sleep, wake, and their sum.
            Session.Tap("месяц");
            Shows("03:30 10:30 10:00 | 24:00");

            Session.Tap("График");
            Shows("10 ч 30 м");
            var chart = Find<ChartRootControl>().Single();
            Assert.Contains(chart.ChartData, x => x.NightSleepMinutes == 630 && x.WakeMinutes == 600);
            Session.Tap("ic_settings");
            WaitFor<ChartSettingsPage>();
            Session.Tap("Включить #2");
            Session.Back();
            WaitFor<ReportsRootPage>();
            Assert.False(Find<SfChart>().Single().Series[1].IsVisible);

            Session.Tap("Распределение событий по меткам");
            Session.Tap("Метка, по которой будет проанализировано среднесуточное время событий.");
            Session.Tap(_tag);
            Shows("Кол-во снов\nlabel: 7");
            // The range ends two days ago and keeps that day's tagged sleep.
            var to = Session.Screen().Split('\n').Last(x => x.StartsWith("date: "))["date: ".Length..].Split(':')[0];
            Session.Type(to, DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
            Shows("Кол-во снов\nlabel: 6");

            Session.Tap("Отчет");
            Shows("Всего: | 21");

            // A night of 20 h in the week before the chart's: the axis keeps an hour above that line too.
            var child = ChildrenRepository.Cache;
            var start = new DateTimeOffset(DateTime.Today.AddDays(-10).AddHours(20), TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
            var longNight = new SleepDto { ChildId = child.DbId, ChildIdForSync = child.SyncId, Start = start, End = start.AddHours(20), IsNight = true };
            Session.Dispatcher.RunHere(() => DependencyContainer.Current.Resolve<ISleepFacade>().AddSleepAsync(longNight));
            Session.RunUntilIdle();

            Session.Tap("График");
            ArrowsMoveThePeriod(() => (chart.StartDate, chart.EndDate), () => chart.IsInProgress);
            Assert.True(Session.Dispatcher.RunHere(() => ((NumericalAxis)Find<SfChart>().Single().SecondaryAxis).Maximum) >= 1200 + 60);
            Assert.Empty(Session.Errors);
        }
        finally
        {
            InAppBillingImplementation.Paid = false;
        }
    }

    [Fact]
    public void NormsAreListedAddedEditedAndSwitchedOff()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Нормы");
        WaitFor<NormsListPage>();
        Shows("5 - 6 Месяцев");

        Session.Tap("ic_plus");
        WaitFor<NormsEditorPage>();
        Session.Type("От", "40");
        Session.Type("До", "48");
        Session.Tap("Добавить");
        Session.Tap("Ночной сон");
        Session.Type("Ночной сон", "09:00");
        Session.Type("09:00", "11:30");
        Session.Tap("Сохранить");
        WaitFor<NormsListPage>();
        Shows("3 Года 4 Месяца - 4 Года\nlabel: Ночной сон ({0}): 09:00 - 11:30");

        Session.Tap("3 Года 4 Месяца - 4 Года");
        Session.Tap("Редактировать");
        WaitFor<NormsEditorPage>();
        Session.Type("09:00", "12:00");
        Session.Tap("Сохранить");
        WaitFor<NormsListPage>();
        Shows("Ночной сон ({0}): 09:00 - 12:00");

        // An age range that meets another norm's is refused.
        Session.Tap("ic_plus");
        Session.Type("От", "6");
        Session.Type("До", "6");
        Session.Tap("Сохранить");
        Shows("Диапазоны возрастов должны быть уникальны.");
        Session.Back();
        Session.Back();

        Session.Tap("ic_settings");
        WaitFor<SettingsNormsPage>();
        Session.Tap("Включить");
        Assert.False(NormsPreferences.IsNormsEnabled);
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void StatsSettingsChooseWhatTheStatsTabAndSleepListShow()
    {
        StartWithChild();
        EnterWeek();

        Session.Tap("Статистика");
        WaitFor<SleepStatsPage>();
        ChooseGroup("Бодрствование");
        Shows("Бодрствование | 10 | Часов");
        Shows("min:");
        Session.Tap("ic_settings");
        WaitFor<SettingsShortReviewPage>();
        Session.Tap("Минимум и максимум");
        Session.Back();
        WaitFor<SleepStatsPage>();
        Assert.True(Session.WaitUntil(() => !Session.Screen().Contains("min:")));

        // Yesterday is a whole day of the week at any hour; before the night ends today has no sleeps.
        Session.Tap("Сны #1");
        Session.Tap("[ic_arrow_left]");
        Shows("item: Бодрствование |");
        Session.Tap("Навигация");
        Session.Tap("Настройки");
        Session.Tap("Сны #2");
        Session.Tap("Статистика #2");
        WaitFor<SettingsSleepsStatsPage>();
        Session.Tap("Бодрствование");
        Session.Tap("Выключить");
        Session.Tap("Сны #1");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("item: Статистика") && !Session.Screen().Contains("item: Бодрствование |")));
        Assert.Empty(Session.Errors);
    }

    private string _tag;

    /// <summary>
    /// Seven days before today: a night from 20:00 to 06:30 the next morning, day sleeps at 09:30
    /// (1 h 30 min) and 13:30 (2 h, with the first tag), and three feedings of 20 minutes.
    /// </summary>
    private void EnterWeek()
    {
        var sleepFacade = DependencyContainer.Current.Resolve<ISleepFacade>();
        var events = DependencyContainer.Current.Resolve<IEventRepository>();
        var category = DependencyContainer.Current.Resolve<IEventCategoryRepository>().GetOrdered().FirstOrDefault();
        var tag = DependencyContainer.Current.Resolve<ITagRepository>().GetOrdered().First();
        _tag = tag.Text;
        var child = ChildrenRepository.Cache;
        var offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        DateTimeOffset At(DateTime day, double hours) => new DateTimeOffset(day.AddHours(hours), offset);

        for (int i = 7; i >= 1; i--)
        {
            var day = DateTime.Today.AddDays(-i);
            foreach (var (start, end, night) in new[] { (9.5, 11.0, false), (13.5, 15.5, false), (20.0, 30.5, true) })
            {
                var sleep = new SleepDto { ChildId = child.DbId, ChildIdForSync = child.SyncId, Start = At(day, start), End = At(day, end), IsNight = night };
                if (start == 13.5)
                {
                    sleep.Tags.Add(tag.SyncId);
                }

                Session.Dispatcher.RunHere(() => sleepFacade.AddSleepAsync(sleep));
                Session.RunUntilIdle();
            }

            foreach (var hour in new[] { 8.0, 12.0, 16.0 })
            {
                events.AddOrUpdate(new EventDto { ChildId = child.DbId, ChildIdForSync = child.SyncId, CategoryId = category?.SyncId, Start = At(day, hour), End = At(day, hour).AddMinutes(20) });
            }
        }
    }

    /// <summary>
    /// The store answers paid (the caller sets it back) and the full version is bought through the
    /// program's billing facade.
    /// </summary>
    private void BuyFullVersion()
    {
        InAppBillingImplementation.Paid = true;
        var billing = DependencyContainer.Current.Resolve<IBillingFacade>();
        Session.Dispatcher.RunHere(() => billing.MakePurchaseAsync(ItemType.InAppPurchase, BillingIds.SleepTrackerFullVersion));
        Assert.True(Session.WaitUntil(() => BillingPreferences.Billing_BillingState == BillingTypeEnum.Full));
    }

    /// <summary>Waits, as a user does, until the screen shows the text (the app may still load off the main thread).</summary>
    private void Shows(string text) => Assert.True(Session.WaitUntil(() => Session.Screen().Contains(text)), Session.Screen());

    /// <summary>The arrows move the whole period by its length, back and forth.</summary>
    private void ArrowsMoveThePeriod(Func<(DateTime Start, DateTime End)> period, Func<bool> isInProgress)
    {
        var (start, end) = period();
        TapUntil("[ic_arrow_left]", () => period() == (start - (end - start), start), isInProgress);
        TapUntil("[ic_arrow_right]", () => period() == (start, end), isInProgress);
    }

    /// <summary>Chooses a group of the stats tab by the text that names it on screen.</summary>
    private void ChooseGroup(string text)
    {
        var stats = Find<SleepStatsRootWidget>().Single();
        var group = text.Split(" #")[0];
        TapUntil(text, () => stats.TopFilters.Single(x => x.IsSelected).Text == group, () => stats.IsInProgress);
    }

    /// <summary>
    /// Taps as a user does until the screen answers. A tap is ignored while a load runs, and the
    /// stats tab also reloads on each tick of the app's timer, so an unanswered tap is repeated.
    /// </summary>
    private void TapUntil(string text, Func<bool> answered, Func<bool> isInProgress)
    {
        for (var i = 0; i < 10 && !Session.Dispatcher.RunHere(answered); i++)
        {
            Session.WaitUntil(() => !isInProgress());
            Session.Tap(text);
        }

        Assert.True(Session.WaitUntil(() => answered() && !isInProgress()));
    }

    /// <summary>The views of type T on the page in front.</summary>
    private List<T> Find<T>() where T : Element => Session.Dispatcher.RunHere(() =>
    {
        var found = new List<T>();
        void Walk(Element element)
        {
            if (element is T match)
            {
                found.Add(match);
            }

            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child);
            }
        }

        Walk(Session.CurrentPage);
        return found;
    });
}

/// <summary>
/// The rules the stats screens rest on, called directly. In the host collection, since the day
/// calculation is a preference in the one data folder.
/// </summary>
[Collection(HostCollection.Name)]
public sealed class StatsRuleTests
{
    private static readonly DateTime Day = new(2026, 12, 10);

    public StatsRuleTests()
    {
        Xamarin.Essentials.Platform.DataDirectory = Path.Combine(Path.GetTempPath(), "bst-tests", "stats-rules");
        AppPreferences.DayCalculation = SleepDayCalculationEnum.DayFirst;
    }

    private static DateTimeOffset At(double hours) => new(Day.AddHours(hours), TimeSpan.Zero);

    /// <summary>
    /// One day as the sleep list gives it: the night that began the evening before, the day's
    /// sleeps and wakes, and the night that runs into the next morning.
    /// </summary>
    private static IReadOnlyList<ISleepOrWake> Day1() => new ISleepOrWake[]
    {
        new SleepDto { Start = At(-4), End = At(6.5), IsNight = true, InputDate = Day },
        new WakeDto(At(6.5), At(9.5), false) { InputDate = Day },
        new SleepDto { Start = At(9.5), End = At(11), InputDate = Day },
        new WakeDto(At(11), At(13.5), false) { InputDate = Day },
        new SleepDto { Start = At(13.5), End = At(15.5), InputDate = Day },
        new WakeDto(At(15.5), At(20), false) { InputDate = Day },
        new SleepDto { Start = At(20), End = At(30.5), IsNight = true, InputDate = Day },
    };

    private static TimeSpan Value(string type, SleepDayCalculationEnum calculation, SleepNormDto norm = null)
    {
        AppPreferences.DayCalculation = calculation;
        return ((TimeStatsValue)SleepStatsHelper.CalculateStats(type, Day1(), calculation, norm).StatsValue).Value;
    }

    [Fact]
    public void MidnightDaysCutTheNightsAtMidnightWhileOtherDaysCountThemWhole()
    {
        // From midnight: 6 h 30 min of the first night and 4 h of the second.
        Assert.Equal(TimeSpan.FromHours(10.5), Value("ss_night_sleep_duration", SleepDayCalculationEnum.Midnight));
        Assert.Equal(TimeSpan.FromHours(24), Value("ss_sleep_and_wake_duration", SleepDayCalculationEnum.Midnight));
        Assert.Equal(TimeSpan.FromHours(21), Value("ss_night_sleep_duration", SleepDayCalculationEnum.DayFirst));

        Assert.Equal(TimeSpan.FromHours(10), Value("ss_wake_duration", SleepDayCalculationEnum.DayFirst));
        Assert.Equal(TimeSpan.FromMinutes(105), Value("ss_average_day_sleep_duration", SleepDayCalculationEnum.DayFirst));
        Assert.Equal(TimeSpan.FromMinutes(200), Value("ss_average_day_wake_duration", SleepDayCalculationEnum.DayFirst));
    }

    [Theory]
    [InlineData(9, NormStatusEnum.Less)]
    [InlineData(10.5, NormStatusEnum.Equal)]
    [InlineData(12, NormStatusEnum.Equal)]
    [InlineData(13, NormStatusEnum.Great)]
    public void NightSleepIsBelowWithinOrAboveTheNorm(double hours, NormStatusEnum status)
    {
        var norm = new SleepNormDto { NightSleepDurationMinMinutes = 600, NightSleepDurationMaxMinutes = 720 };
        var sleeps = new ISleepOrWake[] { new SleepDto { Start = At(20), End = At(20 + hours), IsNight = true } };

        var stats = SleepStatsHelper.CalculateStats("ss_night_sleep_duration", sleeps, SleepDayCalculationEnum.DayFirst, norm);

        Assert.Equal(status, stats.StatsValue.NormStatus);
    }

    [Fact]
    public void CountsMeetTheirNormAndANormWithoutAValueGivesNoStatus()
    {
        var sleeps = new ISleepOrWake[] { new SleepDto { Start = At(9), End = At(10) }, new SleepDto { Start = At(12), End = At(13) } };
        var norm = new SleepNormDto { DaySleepCountMin = 3, DaySleepCountMax = 4 };

        Assert.Equal(NormStatusEnum.Less, SleepStatsHelper.CalculateStats("ss_day_sleep_count", sleeps, SleepDayCalculationEnum.DayFirst, norm).StatsValue.NormStatus);
        Assert.Equal(NormStatusEnum.None, SleepStatsHelper.CalculateStats("ss_day_sleep_duration", sleeps, SleepDayCalculationEnum.DayFirst, norm).StatsValue.NormStatus);
    }
}
