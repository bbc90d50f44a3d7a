/*
 * Builds the billing settings screen in code. A new BillingViewModel becomes the binding context,
 * and a bound state container switches between the subscription and purchase lists and a tappable
 * error panel that runs the refresh command. Below it sit link rows bound to view-model commands,
 * and a loading overlay shares one grid cell with the scroll view. Theme colors come from pairs of
 * light and dark resource keys.
 */
using XamarinForms.Core.Controls;
using Xamarin.Forms;
using BabySleepTracker.Areas.Billing.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using XamarinForms.Core.Helpers;
using BabySleepTracker.Areas.Billing.Models;
using XamarinForms.Core.Controls.Layouts;
using BabySleepTracker.Resources;
using BabySleepTracker.Areas.Billing.Controls;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Buttons;

namespace BabySleepTracker.Areas.Billing
{
    public partial class BillingSettingsPage : SleepTrackerPage
    {
        public BillingSettingsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Child bindings name only paths, which resolve against the view model set here once the
        /// children join the page content. Terms of use is hidden on Android, and subscription
        /// management shows only when the feature flag is set.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(VisualElement.InputTransparentProperty, new Binding("InputTransparent"));
            Title = LocalizedResources.Purchases;
            BindingContext = new BillingViewModel();

            var faqButton = new FlatButton { Margin = new Thickness(0, 0, 0, 16) };
            faqButton.SetBinding(FrameWithTap.CommandProperty, new Binding("GoToFaqCommand"));
            faqButton.SetValue(XamarinForms.Core.Controls.Buttons.FlatButtonBase.TextProperty, "Как совершать покупки в России?");
            faqButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBillingHintVisible"));

            var descriptionHeaderLabel = new Label();
            SetThemeResource(descriptionHeaderLabel, Label.TextColorProperty, "PrimaryTextLight", "PrimaryTextDark");
            descriptionHeaderLabel.SetBinding(Label.FormattedTextProperty, new Binding("DescriptionHeader", BindingMode.OneTime));

            var descriptionLabel = new Label { Margin = new Thickness(0, 8, 0, 0) };
            descriptionLabel.SetBinding(Label.FormattedTextProperty, new Binding("Description"));

            var subscriptionsHeaderLabel = new Label
            {
                Style = (Style)Application.Current.Resources["PrimaryLabelStyle"],
                Text = LocalizedResources.Subscriptions
            };

            var subscriptionsList = new StackLayout { Margin = new Thickness(0, 4, 0, 0) };
            subscriptionsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Subscriptions"));
            BindableLayout.SetItemTemplate(subscriptionsList, new DataTemplate(typeof(BillingCell)));

            var subscriptionHintLabel = CreateHintLabel(LocalizedResources.Billing_Subscription_Hint, new Thickness(0, 4, 0, 0), "SecondaryTextLight", "SecondaryTextDark");

            var purchasesHeaderLabel = new Label
            {
                Style = (Style)Application.Current.Resources["PrimaryLabelStyle"],
                Text = LocalizedResources.Purchases,
                Margin = new Thickness(0, 24, 0, 0)
            };

            var purchasesList = new StackLayout { Margin = new Thickness(0, 4, 0, 0) };
            purchasesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Purchases"));
            BindableLayout.SetItemTemplate(purchasesList, new DataTemplate(typeof(BillingCell)));

            var purchaseHintLabel = CreateHintLabel(LocalizedResources.Billing_Purchase_Hint, new Thickness(0, 4, 0, 0), "SecondaryTextLight", "SecondaryTextDark");
            var restoreHintLabel = CreateHintLabel(LocalizedResources.Billing_Restore_Hint, new Thickness(0, 16, 0, 0), "PrimaryTextLight", "PrimaryTextDark");

            var defaultStateLayout = new StackLayout { Spacing = 0 };
            defaultStateLayout.Children.Add(subscriptionsHeaderLabel);
            defaultStateLayout.Children.Add(subscriptionsList);
            defaultStateLayout.Children.Add(subscriptionHintLabel);
            defaultStateLayout.Children.Add(purchasesHeaderLabel);
            defaultStateLayout.Children.Add(purchasesList);
            defaultStateLayout.Children.Add(purchaseHintLabel);
            defaultStateLayout.Children.Add(restoreHintLabel);

            var errorMessageLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FontHelper.PrimaryTextFontSize
            };
            errorMessageLabel.SetBinding(Label.TextProperty, new Binding("ErrorMessage"));
            SetThemeResource(errorMessageLabel, Label.TextColorProperty, "PrimaryTextLight", "PrimaryTextDark");

            var tryAgainLabel = new Label
            {
                Text = LocalizedResources.TryAgain,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FontHelper.SecondaryTextFontSize,
                FontAttributes = FontAttributes.Bold
            };
            SetThemeResource(tryAgainLabel, Label.TextColorProperty, "PrimaryLight", "PrimaryDark");

            var errorStateLayout = new StackLayout { Spacing = 12 };
            errorStateLayout.Children.Add(errorMessageLabel);
            errorStateLayout.Children.Add(tryAgainLabel);

            var errorBorder = new InputBorderWithTap { VerticalOptions = LayoutOptions.Start };
            errorBorder.SetValue(Layout.PaddingProperty, (Thickness)Application.Current.Resources["InputLayoutPadding"]);
            errorBorder.SetBinding(FrameWithTap.CommandProperty, new Binding("RefreshCommand", BindingMode.OneTime));
            errorBorder.SetValue(ContentView.ContentProperty, errorStateLayout);

            var stateContainer = new StateContainer
            {
                Margin = new Thickness(0, 16, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stateContainer.SetBinding(StateContainer.StateProperty, new Binding("CurrentState"));
            stateContainer.Conditions.Add(new StateCondition { State = BillingPageStateEnum.Default, Content = defaultStateLayout });
            stateContainer.Conditions.Add(new StateCondition { State = BillingPageStateEnum.Error, Content = errorBorder });

            var restoreBorder = CreateLinkBorder("RestoreCommand", LocalizedResources.Common_RestorePurchases);

            var subscriptionManagementBorder = CreateLinkBorder("GoToSubscriptionManagerCommand", LocalizedResources.Billing_SubscriptionManagement);
            subscriptionManagementBorder.IsVisible = AppFeatureHelper.WithSubscriptionManagement;

            var termsOfUseBorder = CreateLinkBorder("ShowTermsOfUseCommand", LocalizedResources.TermsOfUse);
            termsOfUseBorder.IsVisible = Device.RuntimePlatform != Device.Android;

            var privacyBorder = CreateLinkBorder("ShowPrivacyCommand", LocalizedResources.Privacy);

            var mainLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 16)
            };
            mainLayout.Children.Add(faqButton);
            mainLayout.Children.Add(descriptionHeaderLabel);
            mainLayout.Children.Add(descriptionLabel);
            mainLayout.Children.Add(stateContainer);
            mainLayout.Children.Add(restoreBorder);
            mainLayout.Children.Add(subscriptionManagementBorder);
            mainLayout.Children.Add(termsOfUseBorder);
            mainLayout.Children.Add(privacyBorder);

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = mainLayout
            };
            scrollView.SetBinding(Layout.PaddingProperty, new Binding("LeftRightPadding"));

            var loadingWidget = new LoadingWidget();
            loadingWidget.SetBinding(LoadingWidget.IsRunningProperty, new Binding("IsAnimationVisible"));

            var rootGrid = new Grid();
            rootGrid.Children.Add(scrollView);
            rootGrid.Children.Add(loadingWidget);

            Content = rootGrid;
        }

        /// <summary>
        /// Used by all three hint labels, which differ only in text, margin and color keys.
        /// </summary>
        private static Label CreateHintLabel(string text, Thickness margin, string lightColorKey, string darkColorKey)
        {
            var label = new Label
            {
                Margin = margin,
                Text = text,
                FontSize = FontHelper.SecondaryTextFontSize
            };
            SetThemeResource(label, Label.TextColorProperty, lightColorKey, darkColorKey);
            return label;
        }

        private static InputBorderWithTap CreateLinkBorder(string commandPath, string text)
        {
            var label = new Label
            {
                Text = text,
                FontSize = FontHelper.SecondaryTextFontSize,
                FontAttributes = FontAttributes.Bold
            };
            SetThemeResource(label, Label.TextColorProperty, "PrimaryLight", "PrimaryDark");

            var border = new InputBorderWithTap();
            // The command binds OneTime, so a command later replaced on the view model is not
            // picked up.
            border.SetBinding(FrameWithTap.CommandProperty, new Binding(commandPath, BindingMode.OneTime));
            border.SetValue(FrameWithTap.NormalColorProperty, Color.Transparent);
            border.SetValue(XamarinForms.Core.Controls.Renderers.CustomFrame.CornerRadiusProperty, new CornerRadius(6));
            border.SetValue(Layout.PaddingProperty, new Thickness(4, 8));
            border.SetValue(ContentView.ContentProperty, label);
            return border;
        }

        private static void SetThemeResource(BindableObject target, BindableProperty property, string lightKey, string darkKey)
        {
            // The resource indexer throws if a key is missing, so a wrong key fails when the page
            // is built.
            target.SetOnAppTheme(property, Application.Current.Resources[lightKey], Application.Current.Resources[darkKey]);
        }
    }
}
