/*
 * Gives code typed access to the theme colours declared in the paired XAML dictionary. Each
 * property passes its key to GetValue. On the first request for a key, GetValue reads the colour
 * through ResourceDictionaryHelper; later requests are served from a static cache that lasts for
 * the app's lifetime. The pair helpers return a light and a dark variant together, and the toast
 * getters pass such pairs to ColorHelper.OnTheme.
 */
using BabySleepTracker.Models.Enums;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Resources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Colors
{
    /// <summary>
    /// Keyed by resource key. Entries are never removed, so a colour changed in the dictionary at
    /// run time is not seen here once its key has been read.
    /// </summary>
    private static readonly Dictionary<string, Color> ColorsCache = new();
    
    /// <summary>
    /// InitializeComponent fills this dictionary with the colour entries declared in its XAML.
    /// </summary>
    public Colors()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// The first item is always the light variant and the second the dark one. For example, isNight
    /// true gives (NightLight, NightDark), and false gives (DayLight, DayDark).
    /// </summary>
    public static (Color, Color) ColorForTime(bool isNight)
    {
        var background = isNight ? NightLight : DayLight;
        var opacity = isNight ? NightDark : DayDark;

        return (background, opacity);
    }
    
    /// <summary>
    /// Only TimeStateEnum.Present selects the primary text pair. Every other state falls through to
    /// the secondary pair, so a new enum member would show as secondary text.
    /// </summary>
    public static (Color, Color) TextColorForTimeState(TimeStateEnum state)
    {
        var background = state == TimeStateEnum.Present ? PrimaryTextLight : SecondaryTextLight;
        var opacity = state == TimeStateEnum.Present ? PrimaryTextDark : SecondaryTextDark;

        return (background, opacity);
    }

    /// <summary>
    /// Each accessor looks up a string key that must match an x:Key in the dictionary exactly,
    /// including case.
    /// </summary>
    public static Color PageLight => GetValue("PageLight");
    public static Color PageDark => GetValue("PageDark");

    public static Color PrimaryLight => GetValue("PrimaryLight");
    public static Color PrimaryDark => GetValue("PrimaryDark");
    public static Color PrimaryOpacityLight => GetValue("PrimaryOpacityLight");
    public static Color PrimaryOpacityDark => GetValue("PrimaryOpacityDark");

    public static Color AccentLight => GetValue("AccentLight");
    public static Color AccentDark => GetValue("AccentDark");

    public static Color InputLight => GetValue("InputLight");
    public static Color InputDark => GetValue("InputDark");

    public static Color PrimaryTextLight => GetValue("PrimaryTextLight");
    public static Color PrimaryTextDark => GetValue("PrimaryTextDark");
    public static Color PrimaryInverseTextLight => GetValue("PrimaryInverseTextLight");
    public static Color PrimaryInverseTextDark => GetValue("PrimaryInverseTextDark");
    public static Color SecondaryTextLight => GetValue("SecondaryTextLight");
    public static Color SecondaryTextDark => GetValue("SecondaryTextDark");

    public static Color DayLight => GetValue("DayLight");
    public static Color DayDark => GetValue("DayDark");
    public static Color DayOpacityLight => GetValue("DayOpacityLight");
    public static Color NightLight => GetValue("NightLight");
    public static Color NightDark => GetValue("NightDark");
    public static Color NightOpacityLight => GetValue("NightOpacityLight");
    
    public static Color TagGoodTextLight => GetValue("TagGoodTextLight");
    public static Color TagGoodTextDark => GetValue("TagGoodTextDark");
    public static Color TagGoodBackgroundLight => GetValue("TagGoodBackgroundLight");
    public static Color TagGoodBackgroundDark => GetValue("TagGoodBackgroundDark");
    public static Color TagNormalTextLight => GetValue("TagNormalTextLight");
    public static Color TagNormalTextDark => GetValue("TagNormalTextDark");
    public static Color TagNormalBackgroundLight => GetValue("TagNormalBackgroundLight");
    public static Color TagNormalBackgroundDark => GetValue("TagNormalBackgroundDark");
    public static Color TagBadTextLight => GetValue("TagBadTextLight");
    public static Color TagBadTextDark => GetValue("TagBadTextDark");
    public static Color TagBadBackgroundLight => GetValue("TagBadBackgroundLight");
    public static Color TagBadBackgroundDark => GetValue("TagBadBackgroundDark");
    
    public static Color DiagramGoodBar => GetValue("DiagramGoodBar");
    public static Color DiagramGoodBarDark => GetValue("DiagramGoodBarDark");
    public static Color DiagramGoodContainer => GetValue("DiagramGoodContainer");
    public static Color DiagramGoodContainerDark => GetValue("DiagramGoodContainerDark");
    public static Color DiagramNormalBar => GetValue("DiagramNormalBar");
    public static Color DiagramNormalBarDark => GetValue("DiagramNormalBarDark");
    public static Color DiagramNormalContainer => GetValue("DiagramNormalContainer");
    public static Color DiagramNormalContainerDark => GetValue("DiagramNormalContainerDark");
    public static Color DiagramBadBar => GetValue("DiagramBadBar");
    public static Color DiagramBadBarDark => GetValue("DiagramBadBarDark");
    public static Color DiagramBadContainer => GetValue("DiagramBadContainer");
    public static Color DiagramBadContainerDark => GetValue("DiagramBadContainerDark");
    
    public static Color ChartTotalSleepDark => GetValue("ChartTotalSleepDark");
    public static Color ChartTotalSleepBackgroundLight => GetValue("ChartTotalSleepBackgroundLight");
    public static Color ChartWakeLight => GetValue("ChartWakeLight");
    public static Color ChartWakeDark => GetValue("ChartWakeDark");
    public static Color ChartWakeBackgroundLight => GetValue("ChartWakeBackgroundLight");

    /// <summary>
    /// The info background is built from hex literals on every call rather than taken from the
    /// dictionary, so it bypasses the cache. The text colour reuses the primary text pair.
    /// </summary>
    public static Color GetToastInfoColor() => ColorHelper.OnTheme(Color.FromHex("#E8E8E8"), Color.FromHex("#292929"));
    public static Color GetToastInfoTextColor() => ColorHelper.OnTheme(PrimaryTextLight, PrimaryTextDark);

    /// <summary>
    /// Success and warning toasts reuse the good and normal tag pairs, so changing those tag
    /// colours also changes the toasts.
    /// </summary>
    public static Color GetToastSuccessColor() => ColorHelper.OnTheme(TagGoodBackgroundLight, TagGoodBackgroundDark);
    public static Color GetToastSuccessTextColor() => ColorHelper.OnTheme(TagGoodTextLight, TagGoodTextDark);

    public static Color GetToastWarningColor() => ColorHelper.OnTheme(TagNormalBackgroundLight,TagNormalBackgroundDark);
    public static Color GetToastWarningTextColor() => ColorHelper.OnTheme(TagNormalTextLight, TagNormalTextDark);
    
    /// <summary>
    /// These keys come from nameof, so renaming a property also renames the key it looks up, and
    /// the XAML x:Key must be renamed to match. The properties with literal keys keep their key
    /// when renamed.
    /// </summary>
    public static Color FacebookColor => GetValue(nameof(FacebookColor));
    public static Color InstagramColor => GetValue(nameof(InstagramColor));
    public static Color TelegramColor => GetValue(nameof(TelegramColor));
    public static Color ViberColor => GetValue(nameof(ViberColor));
    public static Color VkColor => GetValue(nameof(VkColor));
    public static Color WhatsappColor => GetValue(nameof(WhatsappColor));
    public static Color DiscordColor => GetValue(nameof(DiscordColor));
    
    public static Color ErrorLight => GetValue("ErrorLight");
    public static Color ErrorDark => GetValue("ErrorDark");
    public static Color WarningLight => GetValue("WarningLight");
    public static Color WarningDark => GetValue("WarningDark");
    
    public static Color SeparatorLight => GetValue(nameof(SeparatorLight));
    public static Color SeparatorDark => GetValue(nameof(SeparatorDark));
    
    /// <summary>
    /// Checks the cache first. On a miss, it reads the colour through ResourceDictionaryHelper and
    /// stores it under the same key, so later reads of that key skip the helper.
    /// </summary>
    private static Color GetValue(string key)
    {
        if (ColorsCache.TryGetValue(key, out var color))
        {
            return color;
        }
        
        var newColor = ResourceDictionaryHelper.GetValueByKey<Color>(key);
        ColorsCache.Add(key, newColor);

        return newColor;
    }
}
