/*
 * Handles taps on the swipe buttons shown beside a row. It looks up that row's SwipeContainer
 * through the shared ViewProvider, resolves the row's data handle and item, and calls Tap on the
 * tapped swipe item from the start or end collection.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DevExpress.XamarinForms.CollectionView.Android;
using Xamarin.Forms;
using Com.Devexpress.Dxlistview.Swipes;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public class SwipeViewDelegate : Java.Lang.Object, ISwipeViewListener {
        ViewProvider viewProvider;
        DXCollectionView listView;
        public SwipeViewDelegate(DXCollectionView listView, ViewProvider viewProvider) {
            this.viewProvider = viewProvider;
            this.listView = listView;
        }
        public void SwipeItemTap(int containerIndex, int itemIndex, DXSwipeGroup swipeGroup) {
            var container = viewProvider.GetSwipeContainer(containerIndex);
            // A null container means the row is not in the visible cache or its root is not a
            // SwipeContainer, so there is nothing to tap.
            if(container == null)
                return;
            var itemHandle = listView.GetItemHandleByVisibleIndex(containerIndex);
            var item = listView.GetItem(itemHandle);
            var swipeItem = swipeGroup == DXSwipeGroup.Start ? container.StartSwipeItems[itemIndex] : container.EndSwipeItems[itemIndex];
            if(swipeItem != null)
                swipeItem.Tap(itemHandle, item);
        }
        protected override void Dispose(bool disposing) {
            viewProvider = null;
            listView = null;
            base.Dispose(disposing);
        }
    }
}
