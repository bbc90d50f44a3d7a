/*
 * Rebuilds the app's home-screen quick actions. On iOS, when sleep events are shown and the widget
 * feature is on, up to two "add event" actions are added, one per widget category id stored in
 * settings, each titled with that category's text. Otherwise the list stays empty. Any exception
 * is logged and not rethrown, so a failure leaves earlier actions unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.Settings;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ShortcutsHelper
    {
        public static async Task CreateDefaultShortcutsAsync()
        {
            try
            {
                var appActions = new List<AppAction>();
                DependencyContainer.Current.Resolve<IBillingFacade>();
                if (DeviceHelper.IsIos && EventSettings.ShowSleepEvents && AppFeatureHelper.IsWidgetVersion)
                {
                    var eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
                    //sleeps
                    if (WidgetSettings.WidgetCategoryIdForAction != 0)
                    {
                        var eventCategory =
                            eventCategoryRepository.Find(WidgetSettings.WidgetCategoryIdForAction);
                        // An id whose category is no longer found just leaves that slot out.
                        if (eventCategory != null)
                        {
                            var entry = new AppAction(ShortcutIds.AddEvent,
                                eventCategory.Text, null, "ic_plus");
                            appActions.Add(entry);
                        }
                    }

                    if (WidgetSettings.WidgetCategoryIdForAction2 != 0)
                    {
                        var eventCategory =
                            eventCategoryRepository.Find(WidgetSettings.WidgetCategoryIdForAction2);
                        if (eventCategory != null)
                        {
                            var entry = new AppAction(ShortcutIds.AddEvent2,
                                eventCategory.Text, null, "ic_plus");
                            appActions.Add(entry);
                        }
                    }
                }

                // This runs even with an empty list, so when the conditions above fail any
                // existing quick actions are replaced by none.
                await AppActions.SetAsync(appActions);
            }
            catch (Exception err)
            {
                LogService.Current.Error(err);
            }
        }
    }
}
