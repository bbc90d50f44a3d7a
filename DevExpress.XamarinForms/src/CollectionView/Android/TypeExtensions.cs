/*
 * Converts shared Xamarin.Forms values into the forms the native list expects: orientation to its
 * enum, device-independent sizes to whole pixels, and colors to packed Android ints.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public static class TypeExtensions {
        /// <summary>
        /// Any other orientation value falls back to vertical.
        /// </summary>
        public static Com.Devexpress.Dxlistview.DXLOrientation ToNative(this LayoutOrientation layoutOrientation) => layoutOrientation switch {
            LayoutOrientation.Vertical => Com.Devexpress.Dxlistview.DXLOrientation.Vertical,
            LayoutOrientation.Horizontal => Com.Devexpress.Dxlistview.DXLOrientation.Horizontal,
            _ => Com.Devexpress.Dxlistview.DXLOrientation.Vertical
        };

        /// <summary>
        /// The cast truncates, so 10.6 pixels after density scaling becomes 10.
        /// </summary>
        public static int ToNative(this double value, Context context) => (int)context.ToPixels(value);
        public static int ToNative(this Color color) => (int)color.ToAndroid();
    }
}
