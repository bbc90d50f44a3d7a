/*
 * Notes, reminders and the time calculator as a user reaches them from the menu, then the
 * reminder rules: which local notifications the facade schedules for a sleep's start and end.
 */
using System.Reflection;
using BabySleepTracker.Features.Billing;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Notes.Editor;
using BabySleepTracker.Features.Notes.List;
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Features.Notifications.List.Pages;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Features.Notifications.NotificationsEditor;
using BabySleepTracker.Features.TimeCalc.Pages;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Plugin.InAppBilling;
using Plugin.LocalNotification.Platforms.Shared;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>
/// Every test here drives the app only through Session, tapping and typing by the text a screen
/// shows, and waits for the expected page type with WaitFor. Each one finishes by asserting that
/// Session.Errors is empty, so an error the host recorded at any step fails the test even when the
/// visible result looks right.
/// </summary>
public sealed class NotesTests : HostTestBase
{
    [Fact]
    public void NoteIsWrittenGivenADayColourAndExported()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Заметки");
        WaitFor<NotesListPage>();
        // Bracketed names such as [ic_plus] tap image buttons, and the screen text lists colours
        // in the same bracketed form, which the later colour check relies on.
        Session.Tap("[ic_plus]");
        WaitFor<NoteEditorPage>();
        // Type finds the entry by its visible label. The saved text then becomes the note's row in
        // the list, and the following steps tap that row to open the note.
        Session.Type("Есть комментарий", "Плохо спала днём");
        Session.Tap("Сохранить");
        WaitFor<NotesListPage>();
        Assert.Contains("Плохо спала днём", Session.Screen());

        Session.Tap("Плохо спала днём");
        Session.Tap("Редактировать");
        WaitFor<NoteEditorPage>();
        // The colour is changed starting from the swatch that shows the note's current colour. Two
        // Save taps follow before the list page is awaited, so both the colour choice and the note
        // are saved.
        Session.Tap("[#FFF5F5F5]");
        Session.Tap("Цвета");
        Session.Tap("[#FFFF0000]");
        Session.Tap("Сохранить");
        Session.Tap("Сохранить");
        WaitFor<NotesListPage>();
        Session.Tap("Плохо спала днём");
        Session.Tap("Редактировать");
        WaitFor<NoteEditorPage>();
        // Reopening the note in the editor shows the stored colour, so this checks that the colour
        // was written with the note and not only shown before saving.
        Assert.Contains("[#FFFF0000]", Session.Screen());
        Session.Back();

        WaitFor<NotesListPage>();
        Session.Tap("[ic_share]");
        Session.Tap("Создать");
        Session.Tap("Поделиться");
        // Sharing must leave exactly one file in the shared folder of DataDir; Assert.Single fails
        // on none or on several. The file must hold three lines: today's date as dd.MM.yyyy, the
        // note text and a dashed separator.
        var shared = Assert.Single(Directory.GetFiles(Path.Combine(DataDir, "shared")));
        Assert.Equal(new[] { NodaTimeHelper.Today.ToString("dd.MM.yyyy"), "Плохо спала днём", "--------------------------------" },
            File.ReadAllLines(shared));
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void NoteMovedOntoAnotherDaysNoteAsksAndLeavesItsOldDay()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Заметки");
        WaitFor<NotesListPage>();
        Session.Tap("[ic_plus]");
        WaitFor<NoteEditorPage>();
        Session.Type("Есть комментарий", "Первая");
        Session.Tap("Сохранить");
        WaitFor<NotesListPage>();
        Session.Tap("[ic_plus]");
        WaitFor<NoteEditorPage>();
        // The date field takes yyyy-MM-dd text; yesterday's date puts the second note on a
        // different day from the first.
        Session.Type("Дата", NodaTimeHelper.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Session.Type("Есть комментарий", "Вторая");
        Session.Tap("Сохранить");
        WaitFor<NotesListPage>();

        Session.Tap("Вторая");
        Session.Tap("Редактировать");
        WaitFor<NoteEditorPage>();
        // Moving the second note onto today, which already holds the first note, brings up a
        // question that Да confirms.
        Session.Type("Дата", NodaTimeHelper.Today.ToString("yyyy-MM-dd"));
        Session.Tap("Сохранить");
        Session.Tap("Да");
        WaitFor<NotesListPage>();
        // Afterwards the first note's text is gone, and the second note's text must appear on
        // exactly one line. The Single over the screen's lines fails if the note still shows on
        // yesterday as well as on today.
        var screen = Session.Screen();
        Assert.DoesNotContain("Первая", screen);
        Assert.Single(screen.Split('\n'), l => l.Contains("Вторая"));
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void ReminderRuleSchedulesFromTheRunningSleepAndRemovingItCancels()
    {
        StartWithChild();
        Session.Tap("Начать");
        // Whether the started sleep shows as a night sleep depends on the hour the test runs. The
        // flag picks which sleep type the rules are written for and which text is expected.
        var night = Session.Screen().Contains("Ночной сон");
        Session.Tap("Навигация");
        Session.Tap("Напоминания");
        WaitFor<NotificationsListPage>();

        // The interval opens at 01:00 and takes a typed 00:00.
        Session.Tap("[ic_plus]");
        var editor = WaitFor<NotificationsEditorPage>();
        Session.Type("Интервал", "00:00");
        // Reading Interval from the editor's view model confirms that the typed 00:00 reached the
        // binding as TimeSpan.Zero, not only the entry text.
        Assert.Equal(TimeSpan.Zero, ((NotificationsEditorViewModel)editor.BindingContext).Interval);
        Session.Back();
        WaitFor<NotificationsListPage>();

        // AddRule keeps its defaults here: the От начала point and a 00:02 interval.
        AddRule(night);
        Assert.Contains("-> От начала", Session.Screen());
        Session.Tap("Напоминания");
        Assert.Contains(night ? LocalizedResources.Notifications_FromNightStart : LocalizedResources.Notifications_FromDayStart, Session.Screen());

        Session.Tap("Настройки");
        // The rule is deleted from the settings tab, and the reminders tab must then show its
        // empty-list text. The WaitUntil result is asserted, so a list that never empties fails
        // the test.
        Session.Tap("-> От начала");
        Session.Tap("Удалить");
        Session.Tap("Напоминания");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.NotificationList_Empty)));

        Session.Tap("Настройки");
        AddRule(night);
        // The rule has been re-added, and advancing the session clock two minutes reaches its
        // 00:02 interval. Session.Notifications must then hold exactly one entry.
        Session.Advance(TimeSpan.FromMinutes(2));
        Assert.Single(Session.Notifications);
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void PaidAppSchedulesRemindersWhenASleepStartsAndReschedulesThemWhenItEnds()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Покупки");
        WaitFor<BillingPage>();
        // The static Paid flag is raised only around the purchase and is lowered in finally. A
        // failing purchase step therefore cannot leave later tests in the shared host seeing a
        // paid store.
        InAppBillingImplementation.Paid = true;
        try
        {
            Session.Tap("sub_month_1");
            Session.Tap("Да");
            // The test waits until AppFeatures reports the paid version before it leaves the
            // billing page.
            Assert.True(Session.WaitUntil(() => AppFeatures.IsPaidVersion));
        }
        finally
        {
            InAppBillingImplementation.Paid = false;
        }

        Session.Back();
        WaitFor<MenuPage>();
        Session.Tap("Напоминания");
        // Here the sleep type comes from the current time of day through
        // DayTimeHelper.IsNightTime. Both rules are therefore written for the kind of sleep the
        // test expects a sleep started now to be.
        var night = DayTimeHelper.IsNightTime(NodaTimeHelper.Now.TimeOfDay);
        // One-hour intervals keep both reminders pending for the whole test instead of firing,
        // which the pending-list checks need.
        AddRule(night, interval: "01:00");
        AddRule(night, "От конца", "01:00");
        // The lambda reads the pending descriptions anew on each call, blocking on Result, so each
        // assertion sees the schedule as it stands after the preceding tap.
        var pending = () => LocalNotificationCenter.Current.GetPendingNotificationList().Result.Select(r => r.Description).ToList();

        Session.Tap("Сны");
        Session.Tap("Начать");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Завершить")));
        var fromStart = night ? LocalizedResources.Notifications_FromNightStart : LocalizedResources.Notifications_FromDayStart;
        Assert.Contains(fromStart, pending());

        // Ending the sleep drops the reminder from its start for the one from its end.
        Session.Tap("Завершить");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Начать")));
        Assert.DoesNotContain(fromStart, pending());
        Assert.Contains(night ? LocalizedResources.Notifications_FromNightEnd : LocalizedResources.Notifications_FromDayEnd, pending());
        // Every pending notification is cancelled before the test ends, since the notification
        // centre is shared with the other host tests.
        LocalNotificationCenter.Current.Cancel(LocalNotificationCenter.Current.GetPendingNotificationList().Result.Select(r => r.NotificationId).ToArray());
        Assert.Empty(Session.Errors);
    }

    /// <summary>
    /// Adds a reminder rule through the editor. The sleep type and the start point are changed only
    /// when they differ from the editor's defaults (day sleep and От начала), by tapping the
    /// current value and then the wanted one. The method then polls for the rule's "-&gt; point"
    /// row on the list.
    /// </summary>
    private void AddRule(bool night, string point = "От начала", string interval = "00:02")
    {
        Session.Tap("[ic_plus]");
        WaitFor<NotificationsEditorPage>();
        if (night)
        {
            Session.Tap("Дневной сон");
            Session.Tap("Ночной сон");
        }

        if (point != "От начала")
        {
            Session.Tap("От начала");
            Session.Tap(point);
        }

        Session.Type("Интервал", interval);
        Session.Tap("Сохранить");
        WaitFor<NotificationsListPage>();
        Session.WaitUntil(() => Session.Screen().Contains("-> " + point));
    }

    [Fact]
    public void TimeCalculatorGivesPeriodEndTimeAndSum()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Таймер");
        WaitFor<TimeCalcPage>();
        Session.Type("От", "08:30");
        Session.Type("До", "11:15");
        // До opens two hours after now, on the next day after 22:00; its date field is named by its time.
        Session.Type("11:15", NodaTimeHelper.Today.ToString("yyyy-MM-dd"));
        // 08:30 to 11:15 on the same day is 2 h 45 min.
        Assert.Contains("label: 2 Часа 45 Минут", Session.Screen());

        Session.Tap("Дата и время");
        Session.Type("От", "22:30");
        Session.Type("Период", "07:45");
        // In date-and-time mode, a start of 22:30 plus a period of 07:45 ends at 06:15, past
        // midnight, so the check looks for ", 06:15".
        Assert.Contains(", 06:15", Session.Screen());

        Session.Tap("Сумма");
        // The hour word follows Russian plural forms: 2 and 4 take Часа, while 5 and 8 take Часов,
        // so each expected label carries the form for its number.
        Assert.Contains("label: 8 Часов", Session.Screen());
        Session.Tap("[ic_plus]");
        Assert.Contains("label: 4 Часа", Session.Screen());
        Session.Tap("Добавить");
        Assert.Contains("label: 5 Часов", Session.Screen());

        // After a reset the sum follows the times again.
        Session.Tap("Сброс");
        Assert.Contains("label: 8 Часов", Session.Screen());
        // Typing 03:00 into the sum field after the reset gives 5 hours, the same total that
        // Добавить gave before the reset.
        Session.Type("Сумма", "03:00");
        Assert.Contains("label: 5 Часов", Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void TimeCalculatorRemovingFirstTimeKeepsTheRest()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Таймер");
        WaitFor<TimeCalcPage>();
        Session.Tap("Сумма");
        Session.Tap("[ic_plus]");
        Assert.Contains("label: 4 Часа", Session.Screen());

        // 6 h − 2 h without its first time is 2 h, not the minus applied to 2 h.
        Session.Tap("[ic_delete]");
        Assert.Contains("label: 2 Часа", Session.Screen());
        // After the delete no minus icon stays on screen, so the remaining time does not keep the
        // removed time's operator.
        Assert.DoesNotContain("[ic_minus]", Session.Screen());
        Assert.Empty(Session.Errors);
    }
}

/// <summary>
/// The reminder rules run on the facade itself, with the sleeps held in memory. They share the
/// preferences folder and the notification centre with the app, so they run with the host tests.
/// </summary>
[Collection(HostCollection.Name)]
public sealed class NotificationRuleTests : IDisposable
{
    /// <summary>
    /// A running sleep that started 20 minutes before now. A 10-minute after-start rule is already
    /// past for it, while a one-hour rule falls 40 minutes ahead.
    /// </summary>
    private readonly SleepDto _sleep;
    /// <summary>
    /// Two hours ahead, so a reminder 15 minutes before its start lies 1 h 45 min in the future.
    /// </summary>
    private readonly FutureSleepDto _plannedSleep;
    /// <summary>
    /// Kept as the proxy type so a test can empty Items and leave the facade with no sleeps.
    /// </summary>
    private readonly Repositories _sleeps;
    private readonly NotificationsFacade _facade;

    public NotificationRuleTests()
    {
        // xUnit builds a new instance for every test, and each instance gets its own folder under
        // the temp path, so each test starts from its own data directory.
        Xamarin.Essentials.Platform.DataDirectory = Path.Combine(Path.GetTempPath(), "bst-tests", Guid.NewGuid().ToString("N"));
        // Unspecified kind lets the DateTimeOffset constructor take a zero offset whatever the
        // machine's zone. Start then keeps the app's local clock reading unchanged, and the
        // NotifyTime checks compare against that reading.
        var now = DateTime.SpecifyKind(NodaTimeHelper.Now, DateTimeKind.Unspecified);
        _sleep = new SleepDto { DbId = 1, Start = new DateTimeOffset(now.AddMinutes(-20), TimeSpan.Zero) };
        _sleeps = Repositories.Of<ISleepRepository>(_sleep);
        _plannedSleep = new FutureSleepDto { Start = new DateTimeOffset(now.AddHours(2), TimeSpan.Zero) };
        // Both repositories are proxies over lists; the casts hand the facade the interfaces it
        // takes.
        _facade = new NotificationsFacade((ISleepRepository)_sleeps, (IPlanningSleepRepository)Repositories.Of<IPlanningSleepRepository>(_plannedSleep));
    }

    /// <summary>
    /// Cancels every pending notification after each test, since the notification centre outlives
    /// the instance.
    /// </summary>
    public void Dispose() =>
        LocalNotificationCenter.Current.Cancel(LocalNotificationCenter.Current.GetPendingNotificationList().Result.Select(r => r.NotificationId).ToArray());

    /// <summary>
    /// Stores one reminder rule through NotificationConditionsHelper, with the enums stored as
    /// ints. The id stays 0 unless a test needs a fixed one.
    /// </summary>
    private static void Rule(NotificationConditionSleepTypeEnum type, NotificationsStartingPointEnum point, string interval, int id = 0) =>
        NotificationConditionsHelper.AddCondition(new NotificationCondition { SleepTime = (int)type, StartingPoint = (int)point, Interval = interval, NotificationId = id });

    /// <summary>
    /// Keeps the pending requests whose ids, written as strings, appear in ids; this is the form in
    /// which the sleep's Notifications list holds them.
    /// </summary>
    private static List<NotificationRequest> Pending(IEnumerable<string> ids) =>
        LocalNotificationCenter.Current.GetPendingNotificationList().Result.Where(r => ids.Contains(r.NotificationId.ToString())).ToList();

    [Fact]
    public async Task RunningDaySleepGetsOnlyItsAfterStartRules()
    {
        Rule(NotificationConditionSleepTypeEnum.DaySleep, NotificationsStartingPointEnum.AfterStart, "01:00");
        Rule(NotificationConditionSleepTypeEnum.DaySleep, NotificationsStartingPointEnum.AfterStart, "00:10");
        Rule(NotificationConditionSleepTypeEnum.DaySleep, NotificationsStartingPointEnum.AfterEnd, "00:30");
        Rule(NotificationConditionSleepTypeEnum.NightSleep, NotificationsStartingPointEnum.AfterStart, "02:00");

        // IsNight is left unset, so this is a day sleep, and neither the night rule nor the
        // after-end rule applies to it.
        await _facade.ProcessRegularSleepAsync("child");

        // The ten-minute rule is already past: only the hour after the start is left.
        var request = Assert.Single(Pending(_sleep.Notifications));
        // The one-hour rule fires at the start's clock reading plus one hour. Its description is
        // the day from-start text formatted with the one-hour duration string.
        Assert.Equal(_sleep.Start.DateTime.AddHours(1), request.Schedule.NotifyTime);
        Assert.Equal(string.Format(LocalizedResources.Notifications_FromDayStart, StringManager.GetDurationString(TimeSpan.FromHours(1), true)), request.Description);
    }

    [Fact]
    public async Task EndedNightSleepDropsItsStartRemindersForItsAfterEndRules()
    {
        _sleep.IsNight = true;
        Rule(NotificationConditionSleepTypeEnum.NightSleep, NotificationsStartingPointEnum.AfterStart, "01:00");
        Rule(NotificationConditionSleepTypeEnum.NightSleep, NotificationsStartingPointEnum.AfterEnd, "00:45");
        await _facade.ProcessRegularSleepAsync("child");
        // Processing the running night sleep records a single reminder id on the sleep, the one
        // from the one-hour after-start rule.
        var startReminder = Assert.Single(_sleep.Notifications);

        // An end 15 minutes after the start lies 5 minutes before now, so the end plus 45 minutes
        // is 40 minutes ahead.
        _sleep.End = _sleep.Start.AddMinutes(15);
        await _facade.ProcessRegularSleepAsync("child");

        var request = Assert.Single(Pending(_sleep.Notifications));
        Assert.Equal(_sleep.End.Value.DateTime.AddMinutes(45), request.Schedule.NotifyTime);
        Assert.StartsWith(LocalizedResources.Notifications_FromNightEnd, request.Description);
        // The start reminder recorded earlier is no longer pending.
        Assert.Empty(Pending(new[] { startReminder }));
    }

    [Fact]
    public async Task PlannedSleepIsRemindedBeforeItsStart()
    {
        Rule(NotificationConditionSleepTypeEnum.FutureSleep, NotificationsStartingPointEnum.BeforeStart, "00:15");

        await _facade.ProcessFutureSleepAsync("child");

        // The reminder is keyed by the rule's own NotificationId, read back from the helper after
        // processing.
        var id = NotificationConditionsHelper.Get(NotificationsStartingPointEnum.BeforeStart).Single().NotificationId;
        var request = Assert.Single(Pending(new[] { id.ToString() }));
        // 15 minutes before a start two hours ahead is 1 h 45 min from now.
        Assert.Equal(_plannedSleep.Start.DateTime.AddMinutes(-15), request.Schedule.NotifyTime);
    }

    [Fact]
    public async Task WithoutSleepsOnlyTheRegularRemindersAreCancelled()
    {
        Rule(NotificationConditionSleepTypeEnum.DaySleep, NotificationsStartingPointEnum.AfterStart, "01:00", 9101);
        Rule(NotificationConditionSleepTypeEnum.FutureSleep, NotificationsStartingPointEnum.BeforeStart, "00:15", 9102);
        foreach (var id in new[] { 9101, 9102 })
        {
            // Notifications are shown directly under the two rule ids, an hour ahead, so each id
            // has a pending request to cancel or keep.
            await LocalNotificationCenter.Current.Show(new NotificationRequest { NotificationId = id, Schedule = { NotifyTime = DateTime.Now.AddHours(1) } });
        }

        // With Items empty, GetLastSleep returns null through the proxy, so the facade has no
        // regular sleep to work from.
        _sleeps.Items.Clear();
        await _facade.ProcessRegularSleepAsync("child");

        // Only the regular rule's reminder, 9101, is cancelled; the planned-sleep reminder, 9102,
        // stays pending.
        Assert.Equal(new[] { 9102 }, Pending(new[] { "9101", "9102" }).Select(r => r.NotificationId));
    }
}

/// <summary>The sleep or planned-sleep repository over a list in memory: the members the facade calls.</summary>
public class Repositories : DispatchProxy
{
    /// <summary>
    /// The objects the proxy hands back; GetLastSleep and GetNearestSleep take the last one.
    /// </summary>
    public List<object> Items { get; private set; }

    /// <summary>
    /// DispatchProxy.Create builds an object that implements T and routes every call to Invoke. Its
    /// static type is T, so it is cast through object back to Repositories to set Items.
    /// </summary>
    public static Repositories Of<T>(params object[] items)
    {
        var proxy = (Repositories)(object)Create<T, Repositories>();
        proxy.Items = items.ToList();
        return proxy;
    }

    /// <summary>
    /// Answers by method name only. GetLastSleep and GetNearestSleep return the last item, or null
    /// when Items is empty. GetSleepWithNotifications returns the SleepDto items when its return
    /// type accepts a List&lt;SleepDto&gt;, and otherwise the FutureSleepDto items. Any other
    /// member returns null.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
    {
        "GetLastSleep" or "GetNearestSleep" => Items.LastOrDefault(),
        "GetSleepWithNotifications" => method.ReturnType.IsAssignableFrom(typeof(List<SleepDto>))
            ? Items.OfType<SleepDto>().ToList()
            : Items.OfType<FutureSleepDto>().ToList(),
        _ => null
    };
}
