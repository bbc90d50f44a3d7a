/*
 * Builds the billing page's view tree in code, binding its controls to a new BillingViewModel. A
 * state container switches between the subscription and purchase lists and a tappable error box
 * that runs the refresh command. A loading widget sits above the scroll view in the same grid
 * cell. Helpers build hint labels and transparent link borders and look up colors in page
 * resources, then application resources, applying light and dark theme variants.
 */
using BabySleepTracker.Areas.Billing.Controls;
using BabySleepTracker.Areas.Billing.Models;
using BabySleepTracker.Areas.Billing.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Billing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingPage : SleepTrackerPage
    {
        /// <summary>
        /// Bindings made before BindingContext is assigned still resolve once the view model is
        /// set.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(InputTransparentProperty, "InputTransparent");
            Title = LocalizedResources.Purchases;
            BindingContext = new BillingViewModel();

            var faqButton = new SecondaryButton
            {
                Margin = new Thickness(0, 0, 0, 16)
            };
            faqButton.SetBinding(BorderWithTap.CommandProperty, "GoToFaqCommand");
            faqButton.SetValue(CustomButtonBase.TextProperty, "Как совершать покупки в России?");
            faqButton.SetBinding(IsVisibleProperty, "IsBillingHintVisible");
            SetThemeColor(faqButton, CustomButtonBase.TextColorProperty, "PrimaryTextLight", "PrimaryTextLight");
            SetThemeColor(faqButton, BorderWithTap.NormalColorProperty, "AccentLight", "AccentDark");

            var descriptionHeaderLabel = new Label();
            SetThemeColor(descriptionHeaderLabel, Label.TextColorProperty, "PrimaryTextLight", "PrimaryTextDark");
            descriptionHeaderLabel.SetBinding(Label.FormattedTextProperty, new Binding("DescriptionHeader", BindingMode.OneTime));

            var descriptionLabel = new Label
            {
                Margin = new Thickness(0, 8, 0, 0)
            };
            descriptionLabel.SetBinding(Label.FormattedTextProperty, "Description");

            var subscriptionsList = new StackLayout
            {
                Margin = new Thickness(0, 4, 0, 0)
            };
            BindableLayout.SetItemTemplate(subscriptionsList, new DataTemplate(typeof(BillingCell)));
            subscriptionsList.SetBinding(BindableLayout.ItemsSourceProperty, "Subscriptions");

            var purchasesList = new StackLayout
            {
                Margin = new Thickness(0, 4, 0, 0)
            };
            BindableLayout.SetItemTemplate(purchasesList, new DataTemplate(typeof(BillingCell)));
            purchasesList.SetBinding(BindableLayout.ItemsSourceProperty, "Purchases");

            var defaultContent = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new Label
                    {
                        Style = (Style)FindResource("PrimaryLabelStyle"),
                        Text = LocalizedResources.Subscriptions
                    },
                    subscriptionsList,
                    CreateHintLabel(LocalizedResources.Billing_Subscription_Hint, new Thickness(0, 4, 0, 0), "SecondaryTextLight", "SecondaryTextDark"),
                    new Label
                    {
                        Style = (Style)FindResource("PrimaryLabelStyle"),
                        Text = LocalizedResources.Purchases,
                        Margin = new Thickness(0, 24, 0, 0)
                    },
                    purchasesList,
                    CreateHintLabel(LocalizedResources.Billing_Purchase_Hint, new Thickness(0, 4, 0, 0), "SecondaryTextLight", "SecondaryTextDark"),
                    CreateHintLabel(LocalizedResources.Billing_Restore_Hint, new Thickness(0, 16, 0, 0), "PrimaryTextLight", "PrimaryTextDark")
                }
            };

            var errorMessageLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FontHelper.PrimaryTextFontSize
            };
            errorMessageLabel.SetBinding(Label.TextProperty, "ErrorMessage");
            SetThemeColor(errorMessageLabel, Label.TextColorProperty, "PrimaryTextLight", "PrimaryTextDark");

            var tryAgainLabel = new Label
            {
                Text = LocalizedResources.TryAgain,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FontHelper.SecondaryTextFontSize,
                FontAttributes = FontAttributes.Bold
            };
            SetThemeColor(tryAgainLabel, Label.TextColorProperty, "PrimaryLight", "PrimaryDark");

            var errorBorder = new InputBorderWithTap
            {
                VerticalOptions = LayoutOptions.Start,
                Padding = (Thickness)FindResource("InputLayoutPadding"),
                Content = new StackLayout
                {
                    Spacing = 12,
                    Children = { errorMessageLabel, tryAgainLabel }
                }
            };
            errorBorder.SetBinding(BorderWithTap.CommandProperty, new Binding("RefreshCommand", BindingMode.OneTime));

            var stateContainer = new StateContainer
            {
                Margin = new Thickness(0, 16, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stateContainer.SetBinding(StateContainer.StateProperty, "CurrentState");
            stateContainer.Conditions.Add(new StateCondition
            {
                State = BillingPageStateEnum.Default,
                Content = defaultContent
            });
            stateContainer.Conditions.Add(new StateCondition
            {
                State = BillingPageStateEnum.Error,
                Content = errorBorder
            });

            var subscriptionManagementBorder = CreateLinkBorder("GoToSubscriptionManagerCommand", LocalizedResources.Billing_SubscriptionManagement);
            subscriptionManagementBorder.IsVisible = AppFeatureHelper.WithSubscriptionManagement;

            var termsOfUseBorder = CreateLinkBorder("ShowTermsOfUseCommand", LocalizedResources.TermsOfUse);
            termsOfUseBorder.IsVisible = Device.RuntimePlatform != Device.Android;

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 16),
                    Children =
                    {
                        faqButton,
                        descriptionHeaderLabel,
                        descriptionLabel,
                        stateContainer,
                        CreateLinkBorder("RestoreCommand", LocalizedResources.Common_RestorePurchases),
                        subscriptionManagementBorder,
                        termsOfUseBorder,
                        CreateLinkBorder("ShowPrivacyCommand", LocalizedResources.Privacy)
                    }
                }
            };
            scrollView.SetBinding(Layout.PaddingProperty, "LeftRightPadding");

            var loadingWidget = new LoadingWidget();
            loadingWidget.SetBinding(LoadingWidget.IsRunningProperty, "IsAnimationVisible");

            var grid = new Grid();
            grid.Children.Add(scrollView);
            grid.Children.Add(loadingWidget);

            Content = grid;
        }

        private Label CreateHintLabel(string text, Thickness margin, string lightColorKey, string darkColorKey)
        {
            var label = new Label
            {
                Margin = margin,
                Text = text,
                FontSize = FontHelper.SecondaryTextFontSize
            };
            SetThemeColor(label, Label.TextColorProperty, lightColorKey, darkColorKey);
            return label;
        }

        private InputBorderWithTap CreateLinkBorder(string commandPath, string text)
        {
            var label = new Label
            {
                Text = text,
                FontSize = FontHelper.SecondaryTextFontSize,
                FontAttributes = FontAttributes.Bold
            };
            SetThemeColor(label, Label.TextColorProperty, "PrimaryLight", "PrimaryDark");

            var border = new InputBorderWithTap
            {
                CornerRadius = 6f,
                Padding = new Thickness(4, 8),
                Content = label
            };
            // OneTime binding reads the command from the view model only once.
            border.SetBinding(BorderWithTap.CommandProperty, new Binding(commandPath, BindingMode.OneTime));
            // A transparent resting color leaves only the bold label visible as the link.
            border.SetValue(BorderWithTap.NormalColorProperty, Color.Transparent);
            return border;
        }

        private void SetThemeColor(BindableObject target, BindableProperty property, string lightKey, string darkKey)
        {
            // Both keys must hold Color values, or the casts throw InvalidCastException.
            target.SetAppThemeColor(property, (Color)FindResource(lightKey), (Color)FindResource(darkKey));
        }

        /// <summary>
        /// Looks in the page dictionary first, so a page key overrides the same application key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
