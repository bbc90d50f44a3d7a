/*
 * Hosts DXCollectionView in a native Android list view, building the native control through
 * DXCollectionViewWrapper. It relays window attach and detach events to the element, and layout
 * requests that may change its size.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DevExpress.XamarinForms.Core.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.CollectionView.Android {
    class ListViewRenderer : DXViewRenderer<DXCollectionView, Com.Devexpress.Dxlistview.DXListViewNative> {
        public ListViewRenderer(Context context) : base(context, new Wrappers.DXCollectionViewWrapper()) {
        }
        protected override void OnDetachedFromWindow() {
            base.OnDetachedFromWindow();
            Element.OnDetachedFromTree();
        }
        protected override void OnAttachedToWindow() {
            base.OnAttachedToWindow();
            Element.OnAttachedToTree();
        }
        public override void ForceLayout() {
            base.ForceLayout();
            Element?.NativeSizeChanged();
        }
        public override void RequestLayout() {
            base.RequestLayout();
            // Only a list that sizes itself to its content needs re-measuring here; the IsInLayout
            // check stops calls made inside a layout pass from triggering it again.
            if (!IsInLayout && Element != null && Element.ReduceSizeToContent)
                Element.NativeSizeChanged();
        }
    }
}
