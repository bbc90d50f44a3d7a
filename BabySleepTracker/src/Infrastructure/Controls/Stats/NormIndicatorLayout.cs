/*
 * Colours a bordered frame by its norm status: each status maps to a light and a dark colour for
 * the background and for the border. These pairs are registered as theme-dependent values, so the
 * frame follows the app theme. Colours are applied once in the constructor and again whenever
 * NormStatus changes.
 */
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Resources;
using Xamarin.Forms;
namespace BabySleepTracker.Infrastructure.Controls.Stats
{
    public class NormIndicatorLayout : Border
    {
        /// <summary>
        /// The norm status property <see cref="NormStatus"/>.
        /// </summary>
        public static readonly BindableProperty NormStatusProperty =
           BindableProperty.Create(nameof(NormStatus),
               typeof(NormStatusEnum),
               typeof(NormIndicatorLayout),
               NormStatusEnum.None,
               BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the norm status.
        /// </summary>
        /// <value>The norm status.</value>
        public NormStatusEnum NormStatus
        {
            get => (NormStatusEnum)GetValue(NormStatusProperty);
            set => SetValue(NormStatusProperty, value);
        }

        /// <summary>
        /// Initializes an instance of the <see cref="NormIndicatorLayout"/> class.
        /// </summary>
        public NormIndicatorLayout()
        {
            // NormStatus still holds its default None here, so a new frame starts fully
            // transparent.
            Build();
        }

        #region Overrides

        /// <summary>
        /// Property changed handler.
        /// </summary>
        /// <param name="propertyName">The name of property updated.</param>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Build runs before the base call, so the new colours are already set when the change
            // is passed on to the base handler.
            if (propertyName == nameof(NormStatus))
            {
                Build();
            }

            base.OnPropertyChanged(propertyName);
        }

        #endregion

        /// <summary>
        /// Builds the instance.
        /// </summary>
        private void Build()
        {
            (Color BackgroundLight, Color BackgroundDark) background;
            (Color BorderLight, Color BorderDark) border;

            // Each known status uses its container colour as the background in both themes, but
            // its bar colour as the border only in the light theme; the dark-theme border is
            // always transparent.
            if (NormStatus == NormStatusEnum.Great)
            {
                background = (Colors.DiagramNormalContainer, Colors.DiagramNormalContainerDark);
                border = (Colors.DiagramNormalBar, Color.Transparent);
            }
            else if (NormStatus == NormStatusEnum.Equal)
            {
                background = (Colors.DiagramGoodContainer, Colors.DiagramGoodContainerDark);
                border = (Colors.DiagramGoodBar, Color.Transparent);
            }
            else if (NormStatus == NormStatusEnum.Less)
            {
                background = (Colors.DiagramBadContainer, Colors.DiagramBadContainerDark);
                border = (Colors.DiagramBadBar, Color.Transparent);
            }
            else
            {
                // Any other value, including None, makes both background and border transparent in
                // both themes.
                background = (Color.Transparent, Color.Transparent);
                border = (Color.Transparent, Color.Transparent);
            }

            // Each call replaces the previous light/dark pair for that property, so rebuilding
            // never stacks old colours.
            this.SetAppThemeColor(BackgroundColorProperty, background.BackgroundLight, background.BackgroundDark);
            this.SetAppThemeColor(BorderColorProperty, border.BorderLight, border.BorderDark);
        }
    }
}
