/*
 * Forwards each callback the native list raises for dragging, dropping, item taps, pull-to-refresh
 * and load-more to the matching DXCollectionView method, and returns that method's answer
 * unchanged to the Java side. The wrapper creates one of these for each connection and installs it
 * as the native Listener.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DevExpress.XamarinForms.CollectionView.Android;
using Xamarin.Forms;
using Com.Devexpress.Dxlistview;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public class ListViewDelegate : Java.Lang.Object, IListViewListener {
        DXCollectionView listView;
        public ListViewDelegate(DXCollectionView listView) {
            this.listView = listView;
        }
        bool IListViewListener.CanStartDrag(int sourceIndex) {
            return listView.CanDragItem(sourceIndex);
        }
        bool IListViewListener.CanDrop(int sourceIndex, int targetIndex) {
            return listView.CanDropItem(sourceIndex, targetIndex);
        }
        void IListViewListener.Drop(int sourceIndex, int targetIndex) {
            listView.Drop(sourceIndex,targetIndex);
        }
        void IListViewListener.ItemTap(int visibleIndex) {
            listView.ItemTap(visibleIndex);
        }

        bool IListViewListener.CanPullToRefresh()
        {
            return listView.CanPullToRefreshExecute();
        }

        void IListViewListener.PullToRefresh()
        {
            listView.StartPullToRefresh();
        }

        bool IListViewListener.CanLoadMore()
        {
            return listView.CanLoadMoreExecute();
        }

        void IListViewListener.LoadMore()
        {
            listView.StartLoadMore();
        }

        /// <summary>
        /// Clears the reference before the Java peer is released, so this object no longer keeps
        /// the collection view alive.
        /// </summary>
        protected override void Dispose(bool disposing) {
            listView = null;
            base.Dispose(disposing);
        }
    }
}
