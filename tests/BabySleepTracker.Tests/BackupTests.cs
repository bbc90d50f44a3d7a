/*
 * Backup, the Android head's daily backup worker, billing and the ad slot, as a user meets them
 * from the app's start; then the worker's date check and the billing state with a paying store.
 */
using System.Globalization;
using Android.Content;
using AndroidX.Work;
using BabySleepTracker.Droid.Infrastructure.Workers;
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using BabySleepTracker.Features.Billing;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Settings.SettingsBackup;
using BabySleepTracker.Host;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>
/// Drives the app through a host session to save, share, pick and restore backups, run the daily
/// backup worker and make purchases. It then checks the results in the data folder's Download and
/// shared folders, in toasts and in stored preferences. The worker test calls the worker directly
/// with no host running, and the billing test resets the static Paid flag in a finally block.
/// </summary>
public sealed class BackupTests : HostTestBase
{
    /// <summary>
    /// A folder not yet created gives an empty array instead of throwing, so a count of zero can be
    /// checked before the first backup makes Download or shared.
    /// </summary>
    private string[] FilesIn(string folder) =>
        Directory.Exists(Path.Combine(DataDir, folder)) ? Directory.GetFiles(Path.Combine(DataDir, folder)) : [];

    /// <summary>
    /// Starting a sleep puts data newer than the backup in place, so a later restore shows as the
    /// sleeps tab going back to empty.
    /// </summary>
    private void StartSleep()
    {
        Session.Tap("Сны");
        Session.Tap("Начать");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Завершить")));
    }

    private void AssertNoSleeps()
    {
        Session.Tap("Сны");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Нет снов")), Session.Screen());
    }

    private void ConfirmRestore()
    {
        // Success toasts from earlier restores are counted first, because the second restore would
        // otherwise pass on the first toast; the wait needs the count to grow.
        var toasts = AppServices.Toasts.Count(t => t == LocalizedResources.Backup_Success_LoadCopy);
        Session.Tap("Да");
        Assert.True(Session.WaitUntil(() => AppServices.Toasts.Count(t => t == LocalizedResources.Backup_Success_LoadCopy) > toasts));
    }

    [Fact]
    public void BackupPageSavesRestoresListsAndResets()
    {
        StartWithChild();
        Session.Tap("Навигация");
        // The code places the banner for users in Russia: the ad service stand-in leaves its slot empty.
        var culture = CultureInfo.CurrentCulture;
        // Only the tap that opens the page runs under ru-RU; the earlier culture is back before
        // the wait, so the rest of the test keeps its own.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        Session.Tap("Резервное копирование");
        CultureInfo.CurrentCulture = culture;
        WaitFor<SettingsBackupPage>();
        Assert.Contains("ad: (empty slot)", Session.Screen());

        Session.Tap("Создать");
        Session.Tap("Загрузки");
        Assert.Single(FilesIn("Download"));
        Session.Tap("Создать");
        Session.Tap(LocalizedResources.AnotherOption);
        var copy = Assert.Single(FilesIn("shared"));

        StartSleep();
        Session.Tap("Навигация");
        var wrong = Path.Combine(DataDir, "backup.txt");
        File.WriteAllText(wrong, "not a backup");
        // Each queued path answers one pick: first a .txt file, which must be refused by its
        // extension, then the real copy.
        FilePicker.PendingPaths.Enqueue(wrong);
        Session.Tap("Добавить резервную копию");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.Backup_Error_LoadCopyExtension)));
        Session.Tap("Ок");
        FilePicker.PendingPaths.Enqueue(copy);
        Session.Tap("Добавить резервную копию");
        ConfirmRestore();
        AssertNoSleeps();

        // A copy in the folder the sync writes its backups to is listed when the page opens anew.
        Directory.CreateDirectory(Path.Combine(DataDir, "in_sync_backups"));
        File.Copy(copy, Path.Combine(DataDir, "in_sync_backups", Path.GetFileName(copy)));
        StartSleep();
        Session.Tap("Навигация");
        // Navigation came back to the backup page still on the stack, so the test backs out to the
        // menu and opens the page again to rebuild it; its list then holds the copy under Today.
        Session.Back();
        WaitFor<MenuPage>();
        Session.Tap("Резервное копирование");
        Session.Tap(LocalizedResources.Today);
        Session.Tap(LocalizedResources.Restore_Verb);
        ConfirmRestore();
        AssertNoSleeps();

        Session.Tap("Навигация");
        Session.Tap("Сброс");
        Session.Tap("Да");
        WaitFor<StartupChildPage>();
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void HostStartRunsTheDailyBackupWorker()
    {
        Directory.CreateDirectory(DataDir);
        File.WriteAllText(Path.Combine(DataDir, "preferences.json"), "{\"BackupSettings_IsAutoBackupEnabled\":\"True\"}");
        Start();

        Assert.True(Session.WaitUntil(() => FilesIn("Download").Length == 1));
        Assert.True(Session.WaitUntil(() => BackupSettings.BackupSettings_LastAutoBackupDate == NodaTimeHelper.Today));
    }

    [Fact]
    public void WorkerWritesOneBackupADayAndOnlyWhenOn()
    {
        // No host runs here; setting the data folder makes the preference stores reread from it,
        // so the settings below use this test's files.
        Platform.DataDirectory = DataDir;
        var backups = () => FilesIn("Download").Length;
        // The worker gets a bare Context and WorkerParameters and is called directly; its date is
        // polled below rather than read at once.
        var doWork = () => new LocalBackupWorker(new Context(), new WorkerParameters()).DoWork();

        // With yesterday as the last date the day check passes, so this first run shows that auto
        // backup being off alone stops the write.
        BackupSettings.BackupSettings_LastAutoBackupDate = NodaTimeHelper.Today.AddDays(-1);
        doWork();
        Assert.Equal(0, backups());

        BackupSettings.BackupSettings_IsAutoBackupEnabled = true;
        doWork();
        Assert.True(SpinWait.SpinUntil(() => BackupSettings.BackupSettings_LastAutoBackupDate == NodaTimeHelper.Today, 5000));
        Assert.Equal(1, backups());

        // A second run on the same day must write no other file; the pause gives a late write time
        // to show.
        doWork();
        Thread.Sleep(200);
        Assert.Equal(1, backups());
    }

    [Fact]
    public void BillingStaysUnpaidWithTheStoreStandInAndPaysWhenTheStorePays()
    {
        Start();
        WaitFor<OnboardingPage>();
        Session.Tap("Пропустить");
        WaitFor<StartupBillingPage>();
        Session.Tap(LocalizedResources.Restore_Verb);
        WaitFor<StartupLoginPage>();
        Session.Tap("Пропустить");
        WaitFor<StartupDayCalculationPage>();
        Session.Tap("Выбрать");
        WaitFor<StartupChildPage>();
        Session.Type("Имя", "Аня");
        Session.Tap("Сохранить");
        Session.WaitUntil(() => Session.App.MainPage is Shell);
        Session.Tap("Навигация");
        Session.Tap("Покупки");
        WaitFor<BillingPage>();
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("babysleeptracker_fullversion")));
        Assert.Contains(InAppBillingImplementation.PriceText, Session.Screen());

        // While the store does not pay, buying fails and restoring gives no success toast, so the
        // state stays None and the free version stays on.
        Session.Tap("babysleeptracker_fullversion");
        Session.Tap("Да");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.InAppBilling_Buy_Fail)));
        Session.Tap("Ок");
        Session.Tap(LocalizedResources.RestorePurchases);
        Assert.DoesNotContain(LocalizedResources.InAppBilling_Restore_Success, AppServices.Toasts);
        Assert.Equal(BillingTypeEnum.None, BillingPreferences.Billing_BillingState);
        Assert.True(AppFeatures.IsFreeVersion);

        // Paid is static, so it is cleared in finally even when an assertion fails; otherwise
        // later tests would meet a paying store.
        InAppBillingImplementation.Paid = true;
        try
        {
            Session.Tap("sub_month_1");
            Session.Tap("Да");
            Assert.True(Session.WaitUntil(() => BillingPreferences.Billing_BillingState == BillingTypeEnum.StatsSubscription));
            Assert.False(AppFeatures.IsFreeVersion);

            // The full version outranks a subscription; the app first tells to cancel the subscription.
            Session.Tap("babysleeptracker_fullversion");
            Session.Tap("Да");
            Session.Tap("Ок");
            Assert.True(Session.WaitUntil(() => BillingPreferences.Billing_BillingState == BillingTypeEnum.Full));
        }
        finally
        {
            InAppBillingImplementation.Paid = false;
        }

        Assert.Empty(Session.Errors);
    }
}
