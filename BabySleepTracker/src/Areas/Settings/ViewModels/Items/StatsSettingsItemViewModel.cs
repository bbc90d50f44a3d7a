/*
 * Turns a statistics settings DTO into a cell item with a localized title and an IsEnabled flag
 * that starts from the DTO's own value.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class StatsSettingsItemViewModel : CellItemBase
    {
        private bool _isEnabled;

        public StatsSettingsItemViewModel(SettingsItemDtoBase item, object? state = null)
        {
            InnerItem = item;

            // The title depends on the DTO's runtime type. For event lists, the optional state
            // supplies the category name, which is null when state is not an EventCategoryDto. Any
            // other type gets an empty string.
            var text = item switch
            {
                ShortReviewSettingsDto _ => LocalizationHelper.GetShortStatsLocalization((Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum)item.Type),
                SleepListSettingsDto _ => LocalizationHelper.GetSleepListStatsLocalization(item.Type),
                EventListSettingsDto _ => LocalizationHelper.GetEventStatsLocalization(item.Type, (state as EventCategoryDto)?.Text),
                _ => string.Empty,
            };

            Text = text;
            IsEnabled = item.IsEnabled;
        }

        public SettingsItemDtoBase InnerItem { get; }

        public string Text { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
    }
}
