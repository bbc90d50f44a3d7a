/*
 * Fills a consultant detail screen from an AdviserDto passed in the navigation parameters each
 * time the page appears. Init copies the name, description and image into bindable properties and
 * builds the contact list, skipping empty links. Every contact item gets a command that runs
 * OnOpenLink. OnOpenLink ignores null items and taps made while InputTransparent is true;
 * otherwise it shows the animation, logs an analytics event, launches the item's URL and hides the
 * animation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Advisers.List.ViewModels.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Models.Dto.Adviser;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Advisers.Detail
{
    public sealed class AdviserDetailViewModel : ViewModelBase
    {
        private string _pageTitle;
        private ImageSource _image;
        private string _description;

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // The indexer throws if the key is absent, and the cast throws if the value is not an
            // AdviserDto. Either way, Init and the base call are skipped.
            var adviser = (AdviserDto)navParameters[AdviserDetailsPage.AdviserKey];

            Init(adviser);

            return base.OnAppearingAsync(navParameters);
        }

        public string PageTitle
        {
            get => _pageTitle;
            private set => SetProperty(ref _pageTitle, value);
        }

        public ImageSource Image
        {
            get => _image;
            private set => SetProperty(ref _image, value);
        }

        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }

        private ObservableCollection<SocialCellItem> _socialItems = new ObservableCollection<SocialCellItem>();

        public ObservableCollection<SocialCellItem> SocialItems
        {
            get => _socialItems;
            private set => SetProperty(ref _socialItems, value);
        }

        public AdviserDetailViewModel()
        {
        }

        /// <summary>
        /// The getter is evaluated on every read, so each loop pass in Init calls
        /// CommandHelper.Create again, and every result targets OnOpenLink.
        /// </summary>
        private ICommand OpenLinkCommand => CommandHelper.Create<SocialCellItem>(OnOpenLink);

        private async Task OnOpenLink(SocialCellItem item)
        {
            if (item == null)
            {
                return;
            }

            // Returning here means the tap neither logs an event nor launches a link.
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            var analyticsService = new AnalyticsService();
            analyticsService.Info(AnalyticEvents.OpenAdviserContactKey,
                                  new Dictionary<string, string>
                                  {
                                      {
                                          "name",
                                          PageTitle + "_" + NodaTimeHelper.Today.ToString("MM_yyyy")
                                      },
                                      {
                                          "type",
                                          item.SocialType.ToString()
                                      }
                                  },
                                  "INFO");

            // HideAnimation runs only after this await completes; if OpenAsync throws, the method
            // exits before reaching it.
            await Launcher.OpenAsync(item.Url);

            HideAnimation();
        }

        private void Init(AdviserDto adviser)
        {
            // C# treats a null operand as empty in concatenation, so FirstName "Anna" with a null
            // LastName gives "Anna ".
            PageTitle = adviser.FirstName + " " + adviser.LastName;
            Description = adviser.Description;
            Image = ImageSource.FromFile(adviser.Image);

            var items = new List<SocialCellItem>(6);

            // The order of these checks sets the display order. Null or empty links are left out,
            // but whitespace-only strings pass and become items.
            if (!string.IsNullOrEmpty(adviser.Site))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Site, adviser.Site));
            }

            if (!string.IsNullOrEmpty(adviser.Instagram))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Instagram, adviser.Instagram));
            }

            if (!string.IsNullOrEmpty(adviser.Facebook))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Facebook, adviser.Facebook));
            }

            if (!string.IsNullOrEmpty(adviser.Telegram))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Telegram, adviser.Telegram));
            }

            if (!string.IsNullOrEmpty(adviser.Vkontakte))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.VK, adviser.Vkontakte));
            }

            if (!string.IsNullOrEmpty(adviser.Viber))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Viber, adviser.Viber));
            }

            if (!string.IsNullOrEmpty(adviser.Whatsapp))
            {
                items.Add(new SocialCellItem(SocialNetworkEnum.Whatsapp, adviser.Whatsapp));
            }

            // Commands are attached before the items are wrapped, so every item already has its
            // TapCommand when the collection is published.
            foreach (var socialCellItem in items)
            {
                socialCellItem.TapCommand = OpenLinkCommand;
            }

            // The list is replaced as a whole, so SetProperty reports one SocialItems change
            // instead of one per added item.
            SocialItems = new ObservableCollection<SocialCellItem>(items);
        }
    }
}
