// Stands in for Xamarin.CommunityToolkit.Markup's binding helpers: Bind sets a Xamarin.Forms
// Binding on the given property, with an optional converter made from plain functions.
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Markup;

public static class BindableObjectExtensions
{
    public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = ".",
        BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null, object source = null)
        where TBindable : BindableObject
    {
        // The converter parameter is always null here; the toolkit's Bind also takes
        // converterParameter, targetNullValue and fallbackValue, which this stub has no arguments
        // for.
        bindable.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat, source));
        return bindable;
    }

    public static TBindable Bind<TBindable, TSource, TDest>(this TBindable bindable, BindableProperty targetProperty, string path = ".",
        BindingMode mode = BindingMode.Default, Func<TSource, TDest> convert = null, Func<TDest, TSource> convertBack = null,
        string stringFormat = null, object source = null)
        where TBindable : BindableObject
        => bindable.Bind(targetProperty, path, mode, new FuncConverter<TSource, TDest>(convert, convertBack), stringFormat, source);

    public static TBindable Invoke<TBindable>(this TBindable bindable, Action<TBindable> action)
        where TBindable : BindableObject
    {
        action?.Invoke(bindable);
        return bindable;
    }
}

/// <summary>
/// A value converter built from two functions; a missing function passes the value through.
/// </summary>
public class FuncConverter<TSource, TDest> : IValueConverter
{
    readonly Func<TSource, TDest> _convert;
    readonly Func<TDest, TSource> _convertBack;

    public FuncConverter(Func<TSource, TDest> convert = null, Func<TDest, TSource> convertBack = null)
    {
        _convert = convert;
        _convertBack = convertBack;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => _convert == null ? value : _convert(value is TSource source ? source : default);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => _convertBack == null ? value : _convertBack(value is TDest dest ? dest : default);
}
