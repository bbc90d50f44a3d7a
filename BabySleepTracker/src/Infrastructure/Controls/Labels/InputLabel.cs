/*
 * InputLabel is a centred, medium-weight label whose text colour follows the light or dark app
 * theme. InputLabelWithPlaceholder builds on it to show either FilledContent or EmptyContent,
 * depending on IsFilled. A change to any of these three bindable properties goes through
 * OnPropertyChanged to SetState, which rewrites Text and switches between the primary and
 * secondary text colours.
 */
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Labels;

public class InputLabel : CustomLabel
{
    public InputLabel()
    {
        HorizontalTextAlignment = TextAlignment.Center;
        VerticalTextAlignment = TextAlignment.Center;
        FontSize = FontSizes.Button;
        FontWeight = FontWeightTypeEnum.Medium;

        // SetAppThemeColor chooses the light or dark colour from the current app theme and updates
        // it when the theme changes.
        this.SetAppThemeColor(TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
    }
}

public sealed class InputLabelWithPlaceholder : InputLabel
{
    public static readonly BindableProperty IsFilledProperty = BindableProperty.Create(
        nameof(IsFilled),
        typeof(bool),
        typeof(InputLabelWithPlaceholder),
        false,
        BindingMode.OneWay);

    public static readonly BindableProperty FilledContentProperty = BindableProperty.Create(
        nameof(FilledContent),
        typeof(string),
        typeof(InputLabelWithPlaceholder),
        string.Empty,
        BindingMode.OneWay);

    public static readonly BindableProperty EmptyContentProperty = BindableProperty.Create(
        nameof(EmptyContent),
        typeof(string),
        typeof(InputLabelWithPlaceholder),
        string.Empty,
        BindingMode.OneWay);

    public InputLabelWithPlaceholder()
    {
    }

    public bool IsFilled
    {
        get => (bool) GetValue(IsFilledProperty);
        set => SetValue(IsFilledProperty, value);
    }

    public string FilledContent
    {
        get => (string) GetValue(FilledContentProperty);
        set => SetValue(FilledContentProperty, value);
    }

    public string EmptyContent
    {
        get => (string) GetValue(EmptyContentProperty);
        set => SetValue(EmptyContentProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        // The check is by name, so the Text change that SetState makes does not come back here and
        // recurse.
        if (propertyName == nameof(IsFilled) || propertyName == nameof(FilledContent) || propertyName == nameof(EmptyContent))
        {
            SetState();
        }

        base.OnPropertyChanged(propertyName);
    }

    private void SetState()
    {
        // Example: with IsFilled false and EmptyContent set to a placeholder, the placeholder
        // shows in the secondary colour. Setting FilledContent alone re-runs this method but
        // changes nothing visible until IsFilled becomes true.
        if (IsFilled)
        {
            Text = FilledContent;
            ThemeColorsHelper.PrimaryTextColor(this);
        }
        else
        {
            Text = EmptyContent;
            ThemeColorsHelper.SecondaryTextColor(this);
        }
    }
}
