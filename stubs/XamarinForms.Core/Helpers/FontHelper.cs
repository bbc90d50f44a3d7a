// Stand-in for XamarinForms.Core.Helpers.FontHelper (the maker's framework): the font sizes that
// the app's buttons and its XAML ({x:Static FontHelper.CaptionFontSize}) take.
namespace XamarinForms.Core.Helpers;

public static class FontHelper
{
    public static readonly double CaptionFontSize = DeviceHelper.OnPlatform(17, 16);

    public static readonly double PrimaryTextFontSize = DeviceHelper.OnPlatform(15, 14);
}
