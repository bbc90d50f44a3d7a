/*
 * Shows the currently selected child as a tappable avatar: name initials on the child's theme
 * color, plus an age built from the birthday up to today. It reads the child from the shared
 * static ChildrenRepository.Cache and redraws whenever a child-selection message arrives. On tap,
 * when more than one child exists, a popup lets the user choose another child. Choosing a
 * different child saves the selection, replaces the cache, flags three pages for a data refresh,
 * redraws the avatar, then broadcasts messages so other views follow.
 */
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
	public partial class ChildAvatarWidget : StackLayout
	{
		/// <summary>
		/// Resolved once in the constructor; used only to save a new selection.
		/// </summary>
		private readonly IChildrenRepository _childrenRepository;
		
		public ChildAvatarWidget()
		{
			InitializeComponent();

            _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();

            // Renders from the cache straight away, so the cache must already hold a child when
            // the widget is created.
            OnChildChanged();

            TapGestureRecognizer tapGestureRecognizer = new()
            {
                Command = SelectChildCommand
			};

			GestureRecognizers.Add(tapGestureRecognizer);

            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
        }

        private void OnChildChanged()
        {
            var child = ChildrenRepository.Cache;

            lblName.Text = StringHelper.GetFullNameAbbreviation(child.Name);

            Color childColorLight = Color.FromHex(child.ColorLight);
            Color childColorDark = Color.FromHex(child.ColorDark);

            // Light and dark colors are applied per app theme, and the name's text color is chosen
            // to contrast with each background.
            brd.SetAppThemeColor(BackgroundColorProperty, childColorLight, childColorDark);
            lblName.SetAppThemeColor(Label.TextColorProperty,
                                                     ThemeColorsHelper.GetTextColorByColor(childColorLight),
                                                     ThemeColorsHelper.GetTextColorByColor(childColorDark));

            // For example, a birthday 1 year 2 months and 0 days ago gives "1", the year
            // abbreviation, a space, "2" and the month abbreviation; the zero day part is left
            // out.
            var period = NodaTimeHelper.GetPeriod(
                                        ChildrenRepository.Cache.Birthday,
                                        NodaTimeHelper.Today,
                                        NodaTime.PeriodUnits.Years | NodaTime.PeriodUnits.Months | NodaTime.PeriodUnits.Days);

            var formattedString = new FormattedString();

            if (period.Years > 0)
            {
                formattedString.Spans.Add(SpanFactory.Secondary(period.Years, FontSizes.Hint, FontAttributes.Bold));
                formattedString.Spans.Add(SpanFactory.Secondary(LocalizedResources.Year_Short, FontSizes.Hint));
            }

            if (period.Months > 0)
            {
                // A space is added only after an earlier unit, so the text never starts with a
                // separator.
                if (formattedString.Spans.Any())
                {
                    formattedString.Spans.Add(SpanFactory.Default(" ", FontSizes.Hint));
                }

                formattedString.Spans.Add(SpanFactory.Secondary(period.Months, FontSizes.Hint, FontAttributes.Bold));
                formattedString.Spans.Add(SpanFactory.Secondary(LocalizedResources.Month_Short, FontSizes.Hint));
            }

            if (period.Days > 0)
            {
                if (formattedString.Spans.Any())
                {
                    formattedString.Spans.Add(SpanFactory.Default(" ", FontSizes.Hint));
                }

                formattedString.Spans.Add(SpanFactory.Secondary(period.Days, FontSizes.Hint, FontAttributes.Bold));
                formattedString.Spans.Add(SpanFactory.Secondary(LocalizedResources.Day_Short, FontSizes.Hint));
            }

            // A child born today has all three parts at zero, so the age label gets an empty
            // formatted string.
            lblAge.FormattedText = formattedString;
        }

        /// <summary>
        /// Each access builds a new command; the constructor reads it only once.
        /// </summary>
        private ICommand SelectChildCommand => CommandHelper.Create(OnSelectChild);

        private async Task OnSelectChild()
        {
            var repo = DependencyContainer.Current.Resolve<IChildrenRepository>();
            // Loads every child off the UI thread.
            var children = await Task.Run(() => repo.All());

            // With zero or one child the tap does nothing.
            if (children.Count > 1)
            {
                // Each item copies its stored IsSelected flag, so the popup opens with the current
                // child marked.
                var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(new SingleSelectionPopupConfig(LocalizedResources.SelectChild)
                {
                    Items = children.Select(x => new ChildSelectableItem(x)
                    {
                        IsSelected = x.IsSelected
                    }).ToArray(),

                    CellTemplate = new DataTemplate(typeof(ChildSelectableCell)),
                }));

                if (result.IsConfirmed)
                {
                    var selection = (ChildSelectableItem)result.Result;

                    // Confirming the child that is already current changes nothing.
                    if (selection.Id != ChildrenRepository.Cache.DbId)
                    {
						var selectedChild = children.First(x => x.DbId == selection.Id);
                        
                        // Saving and swapping the cache run on a background thread and are
                        // awaited, so the cache is current before the pages are flagged and the
                        // avatar redraws.
                        await Task.Run(() =>
                        {
                            _childrenRepository.SetSelected(selectedChild.DbId);
                            ChildrenRepository.Cache = selectedChild;
                        });

                        // Flags these pages so their view models reload data for the new child.
                        NavigationHelper.Add("SleepListPage", ViewModelBase.NeedRefreshDataKey);
                        NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
                        NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);

                        OnChildChanged();

                        // Tells other listeners about the avatar change, then asks the sleep
                        // widget to update.
                        EventAggregator.SendMessage(new ChildSelectionFromAvatarMessage());
                        EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                    }
                }
            }
        }
    }
}
