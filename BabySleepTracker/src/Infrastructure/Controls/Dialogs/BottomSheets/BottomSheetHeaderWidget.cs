/*
 * Shows a bottom sheet header as a single Label whose FormattedText is rebuilt whenever Text or
 * Detail changes. The title becomes a bold primary span, and the detail follows after two line
 * breaks as a smaller secondary span. Both properties default to null, so an untouched widget
 * shows an empty label.
 */
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Dialogs.BottomSheets;

public sealed class BottomSheetHeaderWidget : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text),
        typeof(string),
        typeof(BottomSheetHeaderWidget),
        null,
        BindingMode.TwoWay);

    public static readonly BindableProperty DetailProperty = BindableProperty.Create(
        nameof(Detail),
        typeof(string),
        typeof(BottomSheetHeaderWidget),
        null,
        BindingMode.TwoWay);

    private readonly Label _lbl;

    public BottomSheetHeaderWidget()
    {
        _lbl = new Label();

        Content = _lbl;
    }

    public string Text
    {
        get => (string) GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string Detail
    {
        get => (string) GetValue(DetailProperty);
        set => SetValue(DetailProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        if (propertyName == nameof(Text) || propertyName == nameof(Detail))
        {
            UpdateText();
        }

        base.OnPropertyChanged(propertyName);
    }

    private void UpdateText()
    {
        // A new FormattedString is built on every change instead of editing the old one, so
        // clearing a value also drops its span.
        var span = new FormattedString();

        if (!string.IsNullOrEmpty(Text))
        {
            span.Spans.Add(SpanFactory.Primary(Text, DeviceHelper.OnPlatform(FontSizes.Header, 18), FontAttributes.Bold));
        }

        if (!string.IsNullOrEmpty(Detail))
        {
            // These breaks are added only with a Detail, so a Detail with no Text starts with a
            // blank gap.
            span.Spans.Add(new LineBreak());
            span.Spans.Add(new LineBreak());
            span.Spans.Add(SpanFactory.Secondary(Detail, FontSizes.Hint));
        }

        _lbl.FormattedText = span;
    }
}
