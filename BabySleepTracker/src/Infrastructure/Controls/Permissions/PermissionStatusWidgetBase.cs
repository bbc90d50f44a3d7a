/*
 * Shows a permission state as a padded, tappable bordered tile holding one bold, centered,
 * non-wrapping label. Three bindable properties hold the state and the two texts. Whenever any of
 * them changes, the property-change hook recomputes the fill, border, text and text color
 * together. Subclasses only assign the texts, and IsAllowed is set or bound from outside.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Permissions
{
    public abstract class PermissionStatusWidgetBase : InputBorderWithTap
    {
        public static readonly BindableProperty IsAllowedProperty =
            BindableProperty.Create(nameof(IsAllowed), typeof(bool), typeof(PermissionStatusWidgetBase), default(bool), BindingMode.OneWay);

        public static readonly BindableProperty AllowedTextProperty =
            BindableProperty.Create(nameof(AllowedText), typeof(string), typeof(PermissionStatusWidgetBase), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty ForbiddenTextProperty =
            BindableProperty.Create(nameof(ForbiddenText), typeof(string), typeof(PermissionStatusWidgetBase), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Built once in the base constructor, which runs before any subclass constructor, so text
        /// assignments made in subclasses always find it in place.
        /// </summary>
        private readonly Label _lbl;

        protected PermissionStatusWidgetBase()
        {
            Padding = new Thickness(10, 8);
            _lbl = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap
            }.Font(size: FontSizes.Body, bold: true).Center();
            this.Content = _lbl;
        }

        public bool IsAllowed
        {
            get => (bool)GetValue(IsAllowedProperty);
            set => SetValue(IsAllowedProperty, value);
        }

        public string AllowedText
        {
            get => (string)GetValue(AllowedTextProperty);
            set => SetValue(AllowedTextProperty, value);
        }

        public string ForbiddenText
        {
            get => (string)GetValue(ForbiddenTextProperty);
            set => SetValue(ForbiddenTextProperty, value);
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            // Only these three properties affect the rendering; every other change goes straight
            // to the base call.
            if (propertyName == nameof(IsAllowed) || propertyName == nameof(AllowedText) || propertyName == nameof(ForbiddenText))
            {
                // Each color is a light and dark pair chosen by IsAllowed. IsAllowed is false by
                // default, so right after a subclass constructor runs the tile gets the bad
                // container fill and the bad bar border.
                var baseColor = IsAllowed ? Colors.DiagramGoodBar : Colors.DiagramBadBar;
                var baseColorDark = IsAllowed ? Colors.DiagramGoodBarDark : Colors.DiagramBadBarDark;
                var bgColor = IsAllowed ? Colors.DiagramGoodContainer : Colors.DiagramBadContainer;
                var bgColorDark = IsAllowed ? Colors.DiagramGoodContainerDark : Colors.DiagramBadContainerDark;

                this.SetAppThemeColor(NormalColorProperty, bgColor, bgColorDark);
                this.SetAppThemeColor(BorderColorProperty, baseColor, baseColorDark);

                // Both texts are kept on the tile, so the shown text switches immediately whenever
                // IsAllowed flips.
                var text = IsAllowed ? AllowedText : ForbiddenText;
                var txtColor = IsAllowed ? Colors.PrimaryTextLight : Colors.PrimaryTextLight;
                var txtColorDark = IsAllowed ? Colors.PrimaryTextDark : Colors.PrimaryTextDark;

                _lbl.Text = text;
                _lbl.SetAppThemeColor(Label.TextColorProperty, txtColor, txtColorDark);
            }

            // Runs after the refresh, so anything reacting to the change sees the tile already
            // updated.
            base.OnPropertyChanged(propertyName);
        }
    }
}
