/*
 * Registers every page that the app opens by route name (NavigateTo, GoToAsync), once at start.
 */
using BabySleepTracker.Features.About;
using BabySleepTracker.Features.Advisers.Detail;
using BabySleepTracker.Features.Advisers.List.Pages;
using BabySleepTracker.Features.Billing;
using BabySleepTracker.Features.Children.ChildEditor;
using BabySleepTracker.Features.Children.List;
using BabySleepTracker.Features.Events.EventEditor;
using BabySleepTracker.Features.Events.EventExcelExport;
using BabySleepTracker.Features.Faq.Pages;
using BabySleepTracker.Features.Norms.NormsEditor;
using BabySleepTracker.Features.Norms.NormsList;
using BabySleepTracker.Features.Notes.Editor;
using BabySleepTracker.Features.Notes.Export;
using BabySleepTracker.Features.Notes.List;
using BabySleepTracker.Features.Notifications.List.Pages;
using BabySleepTracker.Features.Notifications.NotificationsEditor;
using BabySleepTracker.Features.Reports.Pages;
using BabySleepTracker.Features.Settings.SettingsBackup;
using BabySleepTracker.Features.Settings.SettingsChart;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Features.Settings.SettingsDateAndTime;
using BabySleepTracker.Features.Settings.SettingsEvents.Main;
using BabySleepTracker.Features.Settings.SettingsEventsCategories;
using BabySleepTracker.Features.Settings.SettingsEventsStats;
using BabySleepTracker.Features.Settings.SettingsLog;
using BabySleepTracker.Features.Settings.SettingsNorms;
using BabySleepTracker.Features.Settings.SettingsPlaces.List;
using BabySleepTracker.Features.Settings.SettingsRoot;
using BabySleepTracker.Features.Settings.SettingsShortReview;
using BabySleepTracker.Features.Settings.SettingsSleeps;
using BabySleepTracker.Features.Settings.SettingsSleepsStats;
using BabySleepTracker.Features.Settings.SettingsUserProfile;
using BabySleepTracker.Features.Settings.SettingsWidget;
using BabySleepTracker.Features.Settings.Tags.List;
using BabySleepTracker.Features.Sleeps.FutureSleepEditor;
using BabySleepTracker.Features.Sleeps.SleepEditor;
using BabySleepTracker.Features.Sleeps.SleepExcelExport;
using BabySleepTracker.Features.TimeCalc.Pages;
using BabySleepTracker.Features.UserProfile;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Navigation;

public static class AppRoutes
{
    /// <summary>
    /// Each call below maps a route string to a page type, and the string is the class name taken
    /// by nameof, so renaming a page class also renames its route. Navigation that passes the same
    /// nameof keeps working after a rename, but navigation that passes the name as literal text
    /// would no longer find its page. This method must run before the first navigation by route
    /// name, because a name that has not been registered cannot be resolved to a page.
    /// </summary>
    public static void Register()
    {
        // The order of registration has no meaning, because each route is looked up by its name
        // alone. Lines can be added, removed or reordered without affecting the other routes.
        Routing.RegisterRoute(nameof(NoteEditorPage), typeof(NoteEditorPage));
        Routing.RegisterRoute(nameof(CommonEditorPage), typeof(CommonEditorPage));
        Routing.RegisterRoute(nameof(BillingPage), typeof(BillingPage));
        Routing.RegisterRoute(nameof(ChildEditorPage), typeof(ChildEditorPage));
        // A route name is the bare class name without its namespace. Two page classes with the
        // same name in different feature folders would therefore ask for the same route string, so
        // page class names must stay unique across the features.
        Routing.RegisterRoute(nameof(SyncSettingsPage), typeof(SyncSettingsPage));
        Routing.RegisterRoute(nameof(SleepSettingsPage), typeof(SleepSettingsPage));
        Routing.RegisterRoute(nameof(SleepEditorPage), typeof(SleepEditorPage));
        Routing.RegisterRoute(nameof(SettingsShortReviewPage), typeof(SettingsShortReviewPage));
        Routing.RegisterRoute(nameof(SettingsNormsPage), typeof(SettingsNormsPage));
        Routing.RegisterRoute(nameof(NotesListPage), typeof(NotesListPage));
        Routing.RegisterRoute(nameof(EventSettingsPage), typeof(EventSettingsPage));
        Routing.RegisterRoute(nameof(EventEditorPage), typeof(EventEditorPage));
        Routing.RegisterRoute(nameof(ChartSettingsPage), typeof(ChartSettingsPage));
        Routing.RegisterRoute(nameof(UserProfilePage), typeof(UserProfilePage));
        Routing.RegisterRoute(nameof(TimeCalcPage), typeof(TimeCalcPage));
        Routing.RegisterRoute(nameof(TagsListPage), typeof(TagsListPage));
        // The sleep export page and the event export page are separate types, so each needs its
        // own route even though they sit in parallel feature folders.
        Routing.RegisterRoute(nameof(SleepExcelExportPage), typeof(SleepExcelExportPage));
        Routing.RegisterRoute(nameof(SettingsWidgetPage), typeof(SettingsWidgetPage));
        Routing.RegisterRoute(nameof(SettingsSleepsStatsPage), typeof(SettingsSleepsStatsPage));
        Routing.RegisterRoute(nameof(SettingsRootPage), typeof(SettingsRootPage));
        Routing.RegisterRoute(nameof(SettingsPlacesPage), typeof(SettingsPlacesPage));
        Routing.RegisterRoute(nameof(SettingsLogPage), typeof(SettingsLogPage));
        Routing.RegisterRoute(nameof(SettingsEventsStatsPage), typeof(SettingsEventsStatsPage));
        Routing.RegisterRoute(nameof(SettingsEventsCategoriesPage), typeof(SettingsEventsCategoriesPage));
        Routing.RegisterRoute(nameof(SettingsBackupPage), typeof(SettingsBackupPage));
        Routing.RegisterRoute(nameof(ReportsRootPage), typeof(ReportsRootPage));
        Routing.RegisterRoute(nameof(NotificationsListPage), typeof(NotificationsListPage));
        Routing.RegisterRoute(nameof(NotificationsEditorPage), typeof(NotificationsEditorPage));
        Routing.RegisterRoute(nameof(NoteExportPage), typeof(NoteExportPage));
        // A planned-sleep editor and the ordinary sleep editor are different types, and each is
        // reached through its own route name.
        Routing.RegisterRoute(nameof(FutureSleepEditorPage), typeof(FutureSleepEditorPage));
        Routing.RegisterRoute(nameof(FaqPage), typeof(FaqPage));
        Routing.RegisterRoute(nameof(EventExcelExportPage), typeof(EventExcelExportPage));
        Routing.RegisterRoute(nameof(DateTimeSettingsPage), typeof(DateTimeSettingsPage));
        Routing.RegisterRoute(nameof(ChildrenListPage), typeof(ChildrenListPage));
        Routing.RegisterRoute(nameof(AdviserListPage), typeof(AdviserListPage));
        // A detail page opened from its list still needs its own line, because it is reached by
        // name in the same way as the list page.
        Routing.RegisterRoute(nameof(AdviserDetailsPage), typeof(AdviserDetailsPage));
        Routing.RegisterRoute(nameof(AboutPage), typeof(AboutPage));
        Routing.RegisterRoute(nameof(NormsListPage), typeof(NormsListPage));
        // A new page that is opened by name needs a line in this same form. It should then be
        // opened with nameof of that class, so the route string and the page stay matched.
        Routing.RegisterRoute(nameof(NormsEditorPage), typeof(NormsEditorPage));
    }
}
