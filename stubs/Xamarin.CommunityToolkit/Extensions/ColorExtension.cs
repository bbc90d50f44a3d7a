// Stands in for Xamarin.CommunityToolkit's colour extension methods used by the app.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions;

public static class ColorExtension
{
    /// <summary>
    /// The same colour with the given alpha, 0 (clear) to 255 (opaque).
    /// </summary>
    public static Color WithAlpha(this Color baseColor, byte newAlpha)
        => new Color(baseColor.R, baseColor.G, baseColor.B, newAlpha / 255d);

    public static byte GetByteRed(this Color color) => ToByte(color.R);

    public static byte GetByteGreen(this Color color) => ToByte(color.G);

    public static byte GetByteBlue(this Color color) => ToByte(color.B);

    static byte ToByte(double component) => (byte)Math.Round(component * 255);
}
