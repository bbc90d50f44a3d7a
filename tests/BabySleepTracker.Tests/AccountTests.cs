/*
 * Children, the user profile, sync and the Excel report through the host, against the server
 * stand-in started on a free loopback port; the address is set as the host sets the one the user
 * enters. The account jobs need the full version: the test buys it on the store stand-in and the
 * startup billing step restores it.
 */
using BabySleepTracker.Const;
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using BabySleepTracker.Features.Children.ChildEditor;
using BabySleepTracker.Features.Children.List;
using BabySleepTracker.Features.Events.EventExcelExport;
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Settings.SettingsUserProfile;
using BabySleepTracker.Features.Sleeps.SleepList.Pages;
using BabySleepTracker.Features.UserProfile;
using BabySleepTracker.Host;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure;
using BabySleepTracker.Infrastructure.Validation.UserProfile;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>The server stand-in for the class; at the end the store forgets the purchases the tests made.</summary>
public sealed class AccountServer : IDisposable
{
    private readonly WebApplication _server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });

    public AccountServer()
    {
        _server.Start();
        Address = _server.Urls.First();
    }

    public string Address { get; }

    public void Dispose()
    {
        _server.StopAsync().Wait();
        ((System.Collections.IList)typeof(InAppBillingImplementation)
            .GetField("_purchases", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
            .GetValue(CrossInAppBilling.Current)!).Clear();
    }
}

public sealed class AccountTests : HostTestBase, IClassFixture<AccountServer>
{
    public AccountTests(AccountServer server)
    {
        HttpClientFacade.SetBaseAddress(server.Address);
        AppServices.Toasts.Clear();
    }

    [Fact]
    public void ProfileRegistersLogsOutLogsInResetsAndChangesThePasswordAndIsDeleted()
    {
        StartPaidWithChild();
        OpenProfile();

        Session.Tap("Регистрация #2");
        Session.Type("Email", "a@b");
        Session.Tap("Регистрация #2");
        Session.Type("Email", "olga@example.com");
        Session.Tap("Регистрация #2");
        Assert.Equal(new[] { "Поле \"Email\" не может быть пустым.", "Поле \"Email\" не может быть пустым.", "Поле \"Пароль\" не может быть пустым." },
            AppServices.Toasts);

        Session.Type("Пароль", "secret12");
        Session.Tap("Регистрация #2");
        Session.Tap("Нет");
        Assert.Contains("label: olga@example.com", Session.Screen());

        HostSession.PromptAnswers.Enqueue("newsecret1");
        Session.Tap("olga@example.com");
        Session.Tap("Изменить пароль");
        Session.Tap("olga@example.com");
        Session.Tap("Выход");
        Session.Tap("Да");
        Session.Tap("Вход");
        Assert.Contains("entry: Email: \"olga@example.com\"", Session.Screen());

        Session.Tap("Забыл пароль");
        Assert.Contains("На указанный email отправлено письмо с временным паролем.", Session.Screen());
        Session.Tap("Ок");

        Session.Type("Пароль", "secret12");
        Session.Tap("Вход #2");
        Assert.Contains("В учетных данных допущены ошибки", Session.Screen());
        Session.Back();
        Session.Type("Пароль", "newsecret1");
        Session.Tap("Вход #2");
        Session.Tap("Использовать данные сервера");
        Session.Tap("Да");
        Assert.Contains("label: olga@example.com", Session.Screen());

        Session.Tap("olga@example.com");
        Session.Tap("Удалить аккаунт");
        Session.Tap("Да");
        Assert.Equal("Аккаунт успешно удален.", AppServices.Toasts.Last());
        Session.Tap("Вход");
        Session.Type("Email", "olga@example.com");
        Session.Type("Пароль", "newsecret1");
        Session.Tap("Вход #2");
        Assert.Contains("Пользователь с такими учетными данными не найден", Session.Screen());
        Session.Back();
        Assert.Empty(Session.Errors);
    }

    [Theory]
    [InlineData("a@b.c", "1234567", false, false)]
    [InlineData("ab@c.d", "12345678", true, true)]
    [InlineData("      ", "        ", false, false)]
    public void LoginNeedsSixCharactersAndThePasswordEight(string login, string password, bool loginValid, bool passwordValid)
    {
        Assert.Equal(loginValid, new EmailValidationRule().IsValid(login));
        Assert.Equal(passwordValid, new PasswordValidationRule().IsValid(password));
    }

    [Fact]
    public void SyncUploadsOneDeviceAndASecondDataFolderDownloadsIt()
    {
        StartPaidWithChild();
        Session.Tap("Начать");
        DeclineWidget();
        Session.Tap("Завершить");
        OpenProfile();
        Session.Type("Email", "ivan@example.com");
        Session.Type("Пароль", "secret12");
        Session.Tap("Регистрация #2");
        // The first login uploads everything and offers automatic sync: on at each start.
        Session.Tap("Да");
        WaitFor<SyncSettingsPage>();
        Session.Tap("Автоматическая синхронизация");
        Session.Tap("Автоматически");
        Session.Tap("При запуске приложения");
        // A later change goes up with the sync the loader starts at the next start.
        Session.Tap("События");
        Session.Tap("Добавить событие");
        Session.Tap("Кормление");
        DeclineWidget();
        Session.Stop();
        var again = Program.CreateSession();
        again.Start(DataDir);
        again.WaitUntil(() => again.App.MainPage is Shell);
        var sleeps = Items<SleepListPage>(again, "Сны");
        var events = Items<EventListPage>(again, "События");
        again.Stop();

        var second = Program.CreateSession();
        second.Start(DataDir + "-second");
        second.WaitUntil(() => second.CurrentPage is OnboardingPage);
        second.Tap("Пропустить");
        second.WaitUntil(() => second.CurrentPage is StartupBillingPage);
        second.Tap("Пропустить");
        second.WaitUntil(() => second.CurrentPage is StartupLoginPage);
        second.Type("Email", "ivan@example.com");
        second.Type("Пароль", "secret12");
        second.Tap("Вход и скачать");
        second.WaitUntil(() => second.App.MainPage is Shell);
        Assert.Equal(sleeps, Items<SleepListPage>(second, "Сны"));
        Assert.Equal(events, Items<EventListPage>(second, "События"));
        // A sleep's row; one that ended a night before noon shows, without its name, as the last
        // row of the day before.
        Assert.Contains(sleeps, x => x.Contains("[ic_day]") || x.Contains("[ic_night]"));
        Assert.Contains(events, x => x.Contains("Кормление"));
        second.Stop();
        Assert.Empty(Session.Errors.Concat(again.Errors).Concat(second.Errors));
        Directory.Delete(second.DataDir, true);
    }

    [Fact]
    public void ChildrenAddEditSelectAndDelete()
    {
        StartPaidWithChild();
        Session.Tap("Навигация");
        Session.Tap("Дети");
        WaitFor<ChildrenListPage>();
        Session.Tap("[ic_plus]");
        WaitFor<ChildEditorPage>();
        Session.Type("Имя", "Боря");
        Session.Type("Дата рождения", Born(4, 18));
        Session.Tap("Сохранить");
        WaitFor<ChildrenListPage>();
        Assert.Contains("item: Боря | 4 Года, 18 Дней", Session.Screen());

        Session.Tap("Боря");
        Session.Tap("Редактировать");
        WaitFor<ChildEditorPage>();
        Session.Type("Имя", "Борис");
        Session.Type("Дата рождения", Born(8, 18));
        var colour = ChildrenRepository.Cache.ColorLight;
        Session.Tap("[#FFF5F5F5]");
        Session.Tap("Цвета");
        Session.Tap("[#FF00008B]");
        Session.Tap("Сохранить");
        Session.Tap("Сохранить");
        WaitFor<ChildrenListPage>();
        Assert.Contains("item: Борис | 8 Лет, 18 Дней", Session.Screen());
        Assert.DoesNotContain("Боря", Session.Screen());

        // Аня is selected; the other tabs follow the child chosen here.
        Session.Tap("Аня");
        Session.Tap("Выбрать");
        Assert.Contains("item: Аня | 18 Дней | 2 Недели | 2 Недели: [x]", Session.Screen());
        Session.Tap("Сны");
        WaitFor<SleepListPage>();
        Assert.Contains("label: 18д.", Session.Screen());
        Session.Tap("Навигация");
        Session.Tap("Борис");
        Session.Tap("Выбрать");
        Assert.NotEqual(colour, ChildrenRepository.Cache.ColorLight);
        Session.Tap("Сны");
        WaitFor<SleepListPage>();
        Assert.Contains("label: 8г. 18д.", Session.Screen());

        Session.Tap("Навигация");
        Session.Tap("Аня");
        Session.Tap("Удалить");
        Assert.DoesNotContain("Аня", Session.Screen());
        Assert.Contains("item: Борис", Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void EventExcelReportIsBuiltByTheServer()
    {
        StartWithChild();
        Session.Tap("События");
        WaitFor<EventListPage>();
        Session.Tap("Добавить событие");
        Session.Tap("Кормление");
        Session.Tap("[ic_share]");
        WaitFor<EventExcelExportPage>();
        Session.Tap("Создать");
        Session.Tap("Поделиться..");

        var report = Directory.GetFiles(Path.Combine(DataDir, "cache"), "*.xlsx").Single();
        using var workbook = new ClosedXML.Excel.XLWorkbook(report);
        Assert.Contains("Кормление", workbook.Worksheet(1).Cell(4, 2).GetString());
        Assert.Empty(Session.Errors);
    }

    private static List<string> Items<TPage>(HostSession session, string tab) where TPage : Page
    {
        session.Tap(tab);
        session.WaitUntil(() => session.CurrentPage is TPage);
        // The rows of the day (a time and what it is), without the stats and the running wake, and
        // without the stop button that a running event shows once it is a minute old.
        return session.Screen().Split(Environment.NewLine).Where(x => x.StartsWith("item: ") && x.Contains(" | ") && char.IsDigit(x[6]))
            .Select(x => x.Replace(" | [ic_time_stop]", "")).ToList();
    }

    /// <summary>The full version offers the widget after the first entry.</summary>
    private void DeclineWidget()
    {
        if (Session.Screen().Contains("Показывать в виджете"))
        {
            Session.Tap("Нет");
        }
    }

    private void OpenProfile()
    {
        Session.Tap("Навигация");
        WaitFor<MenuPage>();
        Session.Tap("Профиль");
        WaitFor<UserProfilePage>();
    }

    /// <summary>The startup flow with a full-version purchase restored on the billing step.</summary>
    private void StartPaidWithChild()
    {
        Start();
        WaitFor<OnboardingPage>();
        InAppBillingImplementation.Paid = true;
        CrossInAppBilling.Current.PurchaseAsync(BillingIds.SleepTrackerFullVersion, ItemType.InAppPurchase).Wait();
        Session.Tap("Пропустить");
        WaitFor<StartupBillingPage>();
        Session.Tap("Восстановить");
        WaitFor<StartupLoginPage>();
        InAppBillingImplementation.Paid = false;
        Session.Tap("Пропустить");
        WaitFor<StartupDayCalculationPage>();
        Session.Tap("Выбрать");
        WaitFor<StartupChildPage>();
        Session.Type("Имя", "Аня");
        Session.Type("Дата рождения", Born(0, 18));
        Session.Tap("Сохранить");
        Session.WaitUntil(() => Session.App.MainPage is Shell);
    }

    /// <summary>
    /// The birthday of a child that is this old today, so that its age reads the same on any day.
    /// An age with months fails on some days (1 month and 18 days on 18 April would need a birthday
    /// on 31 February); whole years that four divide keep 29 February.
    /// </summary>
    private static string Born(int years, int days) =>
        NodaTimeHelper.Today.AddDays(-days).AddYears(-years).ToString("yyyy-MM-dd");
}
