/*
 * Creates and drives the native list control for a DXCollectionView on Android. Connect
 * initializes styles and pushes every property to the control. It then creates one ViewProvider
 * that serves as both item and swipe provider and is passed to the swipe delegate, registers
 * itself with the element, and installs the listeners. Disconnect reverses these steps and
 * disposes the provider. Property changes arrive through UpdateValue and are mapped onto control
 * settings, and INativeCollectionView calls from the element are forwarded to the control.
 */
using System;
using System.Reflection;
using DevExpress.XamarinForms.Core.Wrappers;
using DevExpress.XamarinForms.CollectionView.Android;
using DevExpress.XamarinForms.CollectionView.Internal;

namespace DevExpress.XamarinForms.CollectionView.Wrappers {
    class DXCollectionViewWrapper : DXViewWrapper<DXCollectionView, Com.Devexpress.Dxlistview.DXListViewNative>, INativeCollectionView, IDisposable {
        ViewProvider viewProvider;
        public override Com.Devexpress.Dxlistview.DXListViewNative CreateNativeView() {
            return new Com.Devexpress.Dxlistview.DXListViewNative(Context);
        }
        public override void Connect() {
            base.Connect();
            Element.InitStyles();
            AssignProperties();
            // Created before SwipeViewDelegate because that delegate receives this same instance.
            viewProvider = new ViewProvider(Context, Element, Element.DataAdapter);
            Control.ItemsViewProvider = viewProvider;
            Control.SwipeItemsViewProvider = viewProvider;
            Element.SetNativeView(this);
            Control.Listener = new ListViewDelegate(Element);
            Control.SwipeViewListener = new SwipeViewDelegate(Element, viewProvider);
        }
        public override void Disconnect() {
            // Unregisters from the element and clears both listeners before the provider and its
            // cached views are disposed.
            Element.SetNativeView(null);
            Control.Listener = null;
            Control.SwipeViewListener = null;
            Element.ReleaseStyles();
            viewProvider.Dispose();
            viewProvider = null;
            base.Disconnect();
        }
        public override void UpdateValue(string property) {
            base.UpdateValue(property);
            ApplyPropertyChange(property);
        }
        public override void UpdateAll() {
            base.UpdateAll();
            AssignProperties();
        }
        /// <summary>
        /// Reflects over every public instance property of DXCollectionView and sends each name
        /// through ApplyPropertyChange; names without a case reach the default branch and change
        /// nothing.
        /// </summary>
        void AssignProperties() {
            PropertyInfo[] properties = typeof(DXCollectionView).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties) {
                ApplyPropertyChange(property.Name);
            }
        }
        /// <summary>
        /// Copies one element property onto the control; sizes go through ToNative to become pixels
        /// for the current context.
        /// </summary>
        void ApplyPropertyChange(string propertyName) {
            switch(propertyName) {
                case nameof(Element.Orientation): {
                    Control.Orientation = Element.Orientation.ToNative();
                    break;
                }
                case nameof(Element.ReduceSizeToContent): {
                    Control.ReduceSizeToContent = Element.ReduceSizeToContent;
                    break;
                }
                case nameof(Element.MinItemSize): {
                    Control.MinItemSize = Element.MinItemSize.ToNative(Context);
                    break;
                }
                case nameof(Element.ItemSize): {
                    Control.ItemSize = Element.ItemSize.ToNative(Context);
                    break;
                }
                // One spacing value is used for both item spacing and group spacing.
                case nameof(Element.ItemSpacing): {
                    Control.ItemSpacing = Element.ItemSpacing.ToNative(Context);
                    Control.GroupItemSpacing = Element.ItemSpacing.ToNative(Context);
                    break;
                }
                case nameof(Element.MinGroupHeaderSize): {
                    Control.MinGroupItemSize = Element.MinGroupHeaderSize.ToNative(Context);
                    break;
                }
                case nameof(Element.GroupHeaderSize): {
                    Control.GroupItemSize = Element.GroupHeaderSize.ToNative(Context);
                    break;
                }
                case nameof(Element.IndicatorColor): {
                    Control.IndicatorColor = Element.IndicatorColor.ToNative();
                    break;
                }
                case nameof(Element.IsPullToRefreshEnabled): {
                    Control.PullToRefreshEnabled = Element.IsPullToRefreshEnabled;
                    break;
                }
                case nameof(Element.IsLoadMoreEnabled): {
                    Control.LoadMoreEnabled = Element.IsLoadMoreEnabled;
                    break;
                }
                case nameof(Element.IsRefreshing): {
                    Control.Refreshing = Element.IsRefreshing;
                    break;
                }
                case nameof(Element.IsScrollBarVisible): {
                    Control.ScrollBarVisible = Element.IsScrollBarVisible;
                    break;
                }
                case nameof(Element.AllowCascadeUpdate): {
                    Control.AllowCascadeUpdate = Element.AllowCascadeUpdate;
                    break;
                }
                // Selection has no matching control property, so the items are refreshed instead.
                case nameof(Element.SelectedIndexes): {
                    Control.UpdateItems();
                    break;
                }
                default: break;
            }
        }
        void INativeCollectionView.UpdateItems() {
            Control.UpdateItems();
        }
        void INativeCollectionView.Rebuild() {
            Control.Rebuild();
        }
        void INativeCollectionView.ScrollTo(int index) {
            Control.ScrollToItem(index);
        }
        void INativeCollectionView.MoveItem(int fromVisibleIndex, int toVisibleIndex, Action updateSource, Action completeAction, bool animate) {
            // The managed callbacks are wrapped in Java Runnables so that the native control can
            // run them.
            Control.MoveItem(fromVisibleIndex, toVisibleIndex, new Java.Lang.Runnable(updateSource), new Java.Lang.Runnable(completeAction), animate);
        }
        void IDisposable.Dispose() {
        }
    }
}
