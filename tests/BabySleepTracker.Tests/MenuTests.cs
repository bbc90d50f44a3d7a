/*
 * The menu tab and what it opens (settings and their pages, about, FAQ, advisers), used as a user
 * does from a first launch; then the rules these pages rest on.
 */
using System.Reflection;
using BabySleepTracker.Features.About;
using BabySleepTracker.Features.Advisers.Detail;
using BabySleepTracker.Features.Advisers.List.Pages;
using BabySleepTracker.Features.AppStartup.Loader;
using BabySleepTracker.Features.Billing;
using BabySleepTracker.Features.Children.List;
using BabySleepTracker.Features.Faq.Pages;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Notes.List;
using BabySleepTracker.Features.Notifications.List.Pages;
using BabySleepTracker.Features.Reports.Pages;
using BabySleepTracker.Features.Settings.SettingsBackup;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Features.Settings.SettingsDateAndTime;
using BabySleepTracker.Features.Settings.SettingsLog;
using BabySleepTracker.Features.Settings.SettingsPlaces.List;
using BabySleepTracker.Features.Settings.SettingsRoot;
using BabySleepTracker.Features.Settings.SettingsSleeps;
using BabySleepTracker.Features.Settings.SettingsWidget;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Features.TimeCalc.Pages;
using BabySleepTracker.Host;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Dto.ReleaseNotes;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>
/// Each test walks a first launch with a child to the main shell, then goes through the menu.
/// </summary>
public sealed class MenuTests : HostTestBase
{
    private void OpenMenu()
    {
        StartWithChild();
        Session.Tap("Навигация");
        WaitFor<MenuPage>();
    }

    private void OpenSettings()
    {
        OpenMenu();
        Session.Tap("Настройки");
        WaitFor<SettingsRootPage>();
    }

    /// <summary>
    /// Taps an entry and waits until the page in front is a T; WaitFor also asserts the type.
    /// </summary>
    private void Open<T>(string text) where T : Page
    {
        Session.Tap(text);
        WaitFor<T>();
    }

    [Fact]
    public void EveryMenuEntryOpensItsPage()
    {
        OpenMenu();

        // Advisers are offered only for a chosen Russian or Ukrainian language.
        Assert.DoesNotContain("Советы", Session.Screen());
        Session.Tap("Профиль");
        // In the free version, Profile opens nothing and shows a toast, which AppServices records.
        Assert.Contains("Функция недоступна в бесплатной версии.", AppServices.Toasts);
        var pages = new (string Text, Type Page)[]
        {
            ("Дети", typeof(ChildrenListPage)), ("Диаграммы", typeof(ReportsRootPage)), ("Заметки", typeof(NotesListPage)),
            ("Напоминания", typeof(NotificationsListPage)), ("Таймер", typeof(TimeCalcPage)),
            ("Резервное копирование", typeof(SettingsBackupPage)), ("Покупки", typeof(BillingPage)),
            ("Справка", typeof(FaqPage)), ("Настройки", typeof(SettingsRootPage)), ("О программе", typeof(AboutPage)),
        };
        // IsInstanceOfType also accepts subclasses of the expected page. The entry text is the
        // assert message, so a failure names the entry. Returning to the menu before the next tap
        // keeps that tap off the page just opened.
        foreach (var (text, page) in pages)
        {
            Session.Tap(text);
            Assert.True(Session.WaitUntil(() => page.IsInstanceOfType(Session.CurrentPage)), text);
            Session.Back();
            WaitFor<MenuPage>();
        }

        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void ChosenLanguageBringsAdvisersAndItsFaqNotes()
    {
        OpenSettings();
        // The current App instance is kept, so that the restart can be told by a different
        // instance.
        var launch = Session.App;
        Session.Tap("Выбранный язык");
        Session.Tap("русский");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.ApplyChanges)));
        // The language change is asked to be confirmed before it applies.
        Session.Tap("Да");

        // The app restarts on the same data folder, and the new language applies at once.
        Assert.True(Session.WaitUntil(() => Session.App != launch));
        Assert.Equal("ru", LanguagePreferences.SelectedLanguage);
        // After the restart the loader runs first; tapping before it finishes would hit no menu.
        Assert.True(Session.WaitUntil(() => Session.CurrentPage is not LoaderPage));
        Session.Tap("Навигация");
        Session.Tap("Советы");
        Assert.True(Session.WaitUntil(() => Session.CurrentPage is AdviserListPage));
        Session.Tap("Марина Соколова");
        Assert.True(Session.WaitUntil(() => Session.CurrentPage is AdviserDetailsPage));
        // The adviser's icon opens a link through Launcher, which records the last one opened.
        Session.Tap("[ic_telegramm]");
        Assert.Equal("https://t.me/marina_sokolova_son", Launcher.LastUri);

        Session.Back();
        Session.Back();
        Session.Tap("Справка");
        Assert.True(Session.WaitUntil(() => Session.CurrentPage is FaqPage));
        // The FAQ follows the language: a Russian entry shows, and an entry for another store does
        // not.
        Assert.Contains("Как использовать синхронизацию?", Session.Screen());
        Assert.DoesNotContain("AppStore", Session.Screen());
        Session.Tap("Инструкция по переходу в AppGallery.");
        // Opening the store instruction asks for confirmation, and then opens the browser, which
        // records the address.
        Session.Tap("Да");
        Assert.Contains("AppGallery", Browser.LastUri);
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void AboutShowsTheVersionAndSendsFeedback()
    {
        OpenMenu();
        Open<AboutPage>("О программе");

        // The version comes from VersionTracking together with the build's store tag.
        Assert.Contains($"Версия {VersionTracking.CurrentVersion} (GooglePlay)", Session.Screen());
        Session.Tap("Написать письмо");
        Assert.Contains("help@support.example", Email.LastMessage.To);
        Session.Tap("Предложения");
        Assert.Equal("https://tips.example/p/donate", Launcher.LastUri);
    }

    [Fact]
    public void SleepSettingsStoreTheDayCalculationAndTheSleepListFollows()
    {
        OpenSettings();
        var childId = ChildrenRepository.Cache.SyncId;
        var day = NodaTimeHelper.Today.AddDays(-5);
        var offset = TimeZoneHelper.Now().Offset;
        var facade = DependencyContainer.Current.Resolve<ISleepFacade>();
        // Builds a sleep of the given length starting fromHour hours into day plus fromDay, at the
        // current offset. lateNight is 00:30–05:00 on the day after day, between a 13:00 nap on
        // day and a 12:00 nap the day after.
        SleepDto Sleep(int fromDay, double fromHour, double hours, bool night) => new()
        {
            ChildIdForSync = childId,
            IsNight = night,
            Start = new DateTimeOffset(day.AddDays(fromDay).AddHours(fromHour), offset),
            End = new DateTimeOffset(day.AddDays(fromDay).AddHours(fromHour + hours), offset),
        };
        var lateNight = Sleep(1, 0.5, 4.5, true);
        foreach (var sleep in new[] { Sleep(0, 13, 1, false), lateNight, Sleep(1, 12, 1, false) })
        {
            // Wait blocks until each sleep is stored, so the list checks below see all three.
            facade.AddSleepAsync(sleep).Wait();
        }

        // Only entries not marked Past count, which is how the carried-over copy of yesterday's
        // last sleep is told apart from the day's own sleep.
        bool OnDay(int addDays) => SleepListStrategy.Get().GetSleepsAndWakes(day.AddDays(addDays), childId)
            .Any(x => x is SleepDto { TimeState: not TimeStateEnum.Past } sleep && sleep.Start == lateNight.Start);

        // Counted from the day's first sleep, a night past midnight belongs to the day before (the
        // next day shows it only as yesterday's last sleep).
        Assert.True(OnDay(0));
        Assert.False(OnDay(1));

        Open<SleepSettingsPage>("Сны #2");
        Session.Tap("Нумерация снов");
        Session.Tap("Раздельная");
        Assert.Equal(SleepNumberingTypeEnum.Separate, SleepPreferences.SleepNumberingType);
        Session.Tap("Сутки ведутся");
        Session.Tap("Отсчет от суток");

        // The day calculation is stored as soon as it is tapped.
        Assert.Equal(SleepDayCalculationEnum.Midnight, AppPreferences.DayCalculation);
        // Counting from midnight keeps no separate numbering.
        Assert.Equal(SleepNumberingTypeEnum.EndToEnd, SleepPreferences.SleepNumberingType);
        var screen = Session.Screen();
        Assert.Contains("Отсчет от суток", screen);
        Assert.Contains("Сквозная", screen);
        // With counting from midnight, the setting for yesterday's last sleep is no longer
        // offered.
        Assert.DoesNotContain("Последний сон на вчера", screen);
        Assert.False(OnDay(0));
        // From midnight, the 00:30 night now falls on the day it starts.
        Assert.True(OnDay(1));
    }

    [Fact]
    public void DateAndTimeSettingsStoreFormatsAndTimeZone()
    {
        OpenSettings();
        Open<DateTimeSettingsPage>("Дата и время");

        Session.Tap("Формат времени");
        Session.Tap("12ЧЧ");
        Assert.Equal(TimeFormatEnum.H12, DateAndTimePreferences.TimeFormat);
        // Matches a label showing a 12-hour time such as "9:05 PM".
        Assert.Matches(@"label: \d\d?:\d\d [AP]M", Session.Screen());
        Session.Tap("Формат дат");
        Session.Tap("MM/DD/YYYY");
        Assert.Equal(DateFormatEnum.MMDDYYYY, DateAndTimePreferences.DateFormat);
        // The date on screen must be formatted by the same helper and format that were just
        // chosen.
        Assert.Contains(I18nHelper.DateShort(NodaTimeHelper.Now), Session.Screen());

        Session.Tap("Часовой пояс");
        Session.Tap("Вручную");
        Session.Tap("По умолчанию");
        Session.Tap("UTC+05");
        Assert.Equal(TimeZoneModeEnum.Manual, DateAndTimePreferences.TimeZone_TimeZoneMode);
        // Choosing UTC+05 by hand sets the offset that TimeZoneHelper applies.
        Assert.Equal(TimeSpan.FromHours(5), TimeZoneHelper.SelectedOffset);
        Assert.Contains("UTC+05", Session.Screen());
    }

    [Fact]
    public void WidgetSettingsListTheirStatsAndActionsAndAskForTheWidgetVersion()
    {
        OpenSettings();
        Open<SettingsWidgetPage>("Виджет");

        Assert.Contains("Общая продолжительность сна и пробуждений", Session.Screen());
        Session.Tap("События #2");
        Assert.Contains("Кормление", Session.Screen());
        Session.Tap("Показывать в виджете");
        // Showing events in the widget needs another version, so an alert appears instead of a
        // change, and the preference stays off.
        Assert.Contains("Функция доступна в версии", Session.Screen());
        Session.Tap("Ок");
        Assert.False(WidgetPreferences.Widget_IsEventsNotificationEnabled);
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void LogShowsTheDayAndSharesIt()
    {
        OpenSettings();
        Open<SettingsLogPage>("Диагностика");

        Assert.Contains("DbContextBase.Prepare()", Session.Screen());
        Session.Tap("[ic_share]");
        Session.Tap("Поделиться..");
        // The shared file holds the same log text that the page showed.
        Assert.Contains("DbContextBase.Prepare()", File.ReadAllText(Share.LastSharedPath));
    }

    [Fact]
    public void CommonEditorRenamesAPlaceButNotToATakenName()
    {
        OpenSettings();
        Open<SettingsPlacesPage>("Места сна");
        Session.Tap("Кровать");
        Session.Tap("Редактировать");
        WaitFor<CommonEditorPage>();

        Session.Type("Заголовок", "коляска");
        Session.Tap("Сохранить");
        // A name already taken by another place is refused with a toast. The editor stays open, so
        // a second name can be typed on the same page.
        Assert.Contains("Объект с таким именем уже существует. Пожалуйста выберите другое название.", AppServices.Toasts);
        Session.Type("Заголовок", "Кроватка");
        Session.Tap("Сохранить");
        WaitFor<SettingsPlacesPage>();
        Assert.Contains("item: Кроватка", Session.Screen());
    }

    [Fact]
    public void ReleaseNotesFollowLanguageAndStore()
    {
        // Culture and platform lists are comma-separated. An empty allowed list admits every value
        // not forbidden.
        var forOthers = new ReleaseNoteDto { ForbiddenCultures = "en" };
        var forRussianAppStore = new ReleaseNoteDto { AllowedCultures = "ru", AllowedPlatforms = "AppStore" };
        var both = new ReleaseNoteDto { AllowedCultures = "ru,uk", ForbiddenCultures = "uk" };

        Assert.True(forOthers.CheckCulture("ru"));
        Assert.False(forOthers.CheckCulture("en"));
        Assert.True(forRussianAppStore.CheckCulture("ru"));
        Assert.False(forRussianAppStore.CheckCulture("es"));
        Assert.True(forRussianAppStore.CheckPlatform("AppStore"));
        Assert.False(forRussianAppStore.CheckPlatform("GooglePlay"));
        Assert.True(forOthers.CheckPlatform("GooglePlay"));
        Assert.True(both.CheckCulture("ru"));
        // uk is both allowed and forbidden, and forbidden wins.
        Assert.False(both.CheckCulture("uk"));
    }
}
