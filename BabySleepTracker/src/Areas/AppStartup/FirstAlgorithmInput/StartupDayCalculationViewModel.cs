/*
 * Startup screen for choosing how the app counts a day, a choice kept in
 * AppSettings.DayCalculation. A popup offers every DayCalculationEnum value with the current one
 * preselected; a confirmed, different choice is written back, and change notifications are raised
 * for the name and description built from it. Confirming the screen replaces
 * Application.Current.MainPage with the page returned by MainPageHelper. Both handlers use
 * InputTransparent as a busy flag: they return at once while it is set and clear it after their
 * await.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.AppStartup.FirstAlgorithmInput
{
    public sealed class StartupDayCalculationViewModel : ViewModelBase
    {
        public ICommand ShowCalculationTypeCommand => CommandHelper.Create(OnShowCalculationType);
        
        public ICommand ConfirmCommand => CommandHelper.Create(OnConfirm);

        private async Task OnShowCalculationType()
        {
            if (InputTransparent) return;
            // Set before the first await, so a second tap while the popup is open returns at the
            // guard above.
            InputTransparent = true;

            var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation)
            {
                WithConfirmation = false
            };
            // Enum.GetValues yields the members in ascending order of their underlying values, so
            // items are added in that order.
            foreach (DayCalculationEnum item in System.Enum.GetValues(typeof(DayCalculationEnum)))
            {
                popupConfig.Items.Add(new SelectableItem<DayCalculationEnum>(item,
                    LocalizationHelper.GetDayCalculationLocalization(item))
                {
                    IsSelected = AppSettings.DayCalculation == item
                });
            }

            var popupResult = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(popupConfig));
            if (popupResult.IsConfirmed)
            {
                // The confirmed result is the chosen item, cast back so its enum value can be
                // read.
                var result = ((ISelectable<DayCalculationEnum>)popupResult.Result).Id;
                // Choosing the value already stored writes nothing and raises no notification.
                if (AppSettings.DayCalculation != result)
                {
                    AppSettings.DayCalculation = result;

                    // Both displayed properties are computed from the setting on each read, so
                    // they refresh only when notified; Header does not depend on the setting and
                    // is left alone.
                    OnPropertyChanged(nameof(SelectedDayCalculation));
                    OnPropertyChanged(nameof(Description));
                }
            }

            InputTransparent = false;
        }

        private async Task OnConfirm()
        {
            if (InputTransparent) return;
            InputTransparent = true;

            // The main page is built first and only then assigned, replacing the current root
            // page.
            Application.Current.MainPage = await MainPageHelper.GetMainPageAsync();

            InputTransparent = false;
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        public FormattedString Header =>
            new FormattedString
            {
                Spans =
                {
                    new Span()
                        .Text(LocalizedResources.DayCalculation_Startup_Header1)
                        .Font(FontHelper.CaptionFontSize, FontAttributes.Bold),
                    new LineBreak(4),
                    new LineBreak(4),
                    new Span()
                        .Text(LocalizedResources.DayCalculation_Startup_Header2)
                        .Font(FontHelper.PrimaryTextFontSize)
                }
            };
        
        /// <summary>
        /// Выбранный вариант начала дня
        /// </summary>
        public string SelectedDayCalculation => LocalizationHelper.GetDayCalculationLocalization(AppSettings.DayCalculation);
        
        /// <summary>
        /// Описание выбранной опции вычислений
        /// </summary>
        public FormattedString Description =>
            AppSettings.DayCalculation switch
            {
                DayCalculationEnum.FromDaySleep
                    => GetByDaySleepDescription(),
                _
                    => GetByMidnightDescription()
            };

        /// <summary>
        /// Three localized paragraphs, each separated by two LineBreak spans; the midnight variant
        /// below keeps the same layout with its own texts. Description uses this only for
        /// FromDaySleep, and every other enum value falls to the midnight text.
        /// </summary>
        private static FormattedString GetByDaySleepDescription()
            => new FormattedString
            {
                Spans =
                {
                    new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description1),
                    new LineBreak(),
                    new LineBreak(),
                    new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description2),
                    new LineBreak(),
                    new LineBreak(),
                    new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description3),
                }
            };

        private static FormattedString GetByMidnightDescription()
            => new FormattedString
            {
                Spans =
                {
                    new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description1),
                    new LineBreak(),
                    new LineBreak(),
                    new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description2),
                    new LineBreak(),
                    new LineBreak(),
                    new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description3),
                }
            };
    }
}
