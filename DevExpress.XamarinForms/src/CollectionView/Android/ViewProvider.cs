/*
 * Supplies the native list with row views and swipe buttons, building each row from the collection
 * view's DataTemplate inside a RendererContainer bound to the data adapter's info object. Rows
 * move between two caches: visibleViewsCache maps a visible index to the container shown there,
 * and freeItemViewRenderersCache keeps recycled containers per template. RequestViewByIndex fills
 * the visible cache, RecycleView moves entries back to the free pool, and EnableView or UpdateView
 * rebind a row. Swipe queries and SwipeViewDelegate find a row's SwipeContainer through the
 * visible cache, so they only answer for rows shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DevExpress.XamarinForms.CollectionView.Android;
using Com.Devexpress.Dxlistview.Core;
using Com.Devexpress.Dxlistview.Swipes;
using DevExpress.XamarinForms.CollectionView.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Java.Lang;
using Java.Interop;
using View = Android.Views.View;

namespace DevExpress.XamarinForms.CollectionView.Android {
    public class ViewProvider : Java.Lang.Object, IDXListItemViewProvider, IDXSwipeItemsViewProvider {
        readonly DXCollectionView collectionView;
        readonly IListViewDataAdapter dataAdapter;
        readonly Context context;
        /// <summary>
        /// Keyed by template, so a recycled container is reused only for a row that needs the same
        /// template; each list is used as a stack, taking from its end.
        /// </summary>
        readonly Dictionary<DataTemplate, List<RendererContainer>> freeItemViewRenderersCache = new Dictionary<DataTemplate, List<RendererContainer>>();
        /// <summary>
        /// Keyed by visible index; an index must be recycled before it is requested again, because
        /// Dictionary.Add throws on a key that is already present.
        /// </summary>
        readonly Dictionary<int, RendererContainer> visibleViewsCache = new Dictionary<int, RendererContainer>();

        public int ItemCount => dataAdapter.ItemCount;

        public ViewProvider(Context context, DXCollectionView collectionView, IListViewDataAdapter dataAdapter) {
            this.context = context;
            this.collectionView = collectionView;
            this.dataAdapter = dataAdapter;
        }

        /// <summary>
        /// When the adapter's info is an ElementViewInfo, its appearance is refreshed from the
        /// row's current item style before it is handed out, so bindings and template selection see
        /// current style values.
        /// </summary>
        object GetInfo(int index) {
            var info = dataAdapter.GetInfo(index);
            if(info is ElementViewInfo viewInfo)
                viewInfo.UpdateAppearance(collectionView.GetItemStyle(index));
            return info;
        }

        /// <summary>
        /// A DataTemplateSelector is resolved against the row's info object, with the collection
        /// view as container; isSelectedItemTemplate reflects the collection view's own choice
        /// before any selector runs.
        /// </summary>
        DataTemplate GetTemplate(int visibleIndex, out bool isSelectedItemTemplate) {
            var template = collectionView.GetTemplate(visibleIndex, out isSelectedItemTemplate);
            var info = GetInfo(visibleIndex);
            return template is DataTemplateSelector selector ? selector.SelectTemplate(info, collectionView) : template;
        }

        /// <summary>
        /// Rebinds an existing container to the row at index and moves its element to the Selected
        /// or Normal visual state by the row's view type; the cast expects only views this provider
        /// created.
        /// </summary>
        public void EnableView(View view, int index) {
            var rendererContainer = (RendererContainer)view;
            var visualElement = rendererContainer.Element;
            rendererContainer.RootElement.BindingContext = GetInfo(index);
            if(collectionView.GetViewTypeByIndex(index) != ItemViewType.Selected)
                VisualStateManager.GoToState(visualElement, VisualStateManager.CommonStates.Normal);
            else
                VisualStateManager.GoToState(visualElement, VisualStateManager.CommonStates.Selected);
        }
        /// <summary>
        /// A free container for the same template is returned as is, with no binding context set
        /// here. Otherwise a new element is built from the template, given the row's info, parented
        /// to the collection view and given a renderer.
        /// </summary>
        public View RequestViewByIndex(int index) {
            bool isSelectedItemTemplate;
            var template = GetTemplate(index, out isSelectedItemTemplate);
            if(freeItemViewRenderersCache.TryGetValue(template, out List<RendererContainer> reusableRenderers) && reusableRenderers.Count > 0) {
                var lastItem = reusableRenderers[reusableRenderers.Count - 1];
                reusableRenderers.RemoveAt(reusableRenderers.Count - 1);
                visibleViewsCache.Add(index, lastItem);
                return lastItem;
            }
            var content = (Xamarin.Forms.Element)template.CreateContent();
            content.BindingContext = GetInfo(index);
            content.Parent = collectionView;
            var visualElement = content as VisualElement;
            // For a SwipeContainer only its ItemView is rendered; the container itself becomes the
            // RootElement, so swipe lookups can still reach it.
            var containerView = content as SwipeContainer;
            if(containerView != null)
                visualElement = containerView.ItemView;
            var renderer = Platform.CreateRendererWithContext(visualElement, context);
            Platform.SetRenderer(visualElement, renderer);
            var rendererContainer = new RendererContainer(context,renderer, containerView) { Template = template };
            // A row from the ordinary template gets the collection view's DefaultSelectedItemStyle
            // applied to its visual states; a dedicated selected-item template is left as
            // designed.
            if(!isSelectedItemTemplate)
                VisualStatesHelper.UpdateState(rendererContainer.Element, collectionView.DefaultSelectedItemStyle);
            visibleViewsCache.Add(index, rendererContainer);
            return rendererContainer;
        }
        public View GetViewByIndex(int index) {
            return RequestViewByIndex(index);
        }
        /// <summary>
        /// Tells the native list whether a view can stay at index. Anything that is not a
        /// RendererContainer is accepted; a container is kept only when the row still resolves to
        /// the same template object, so a row that now resolves to another template returns false.
        /// </summary>
        public bool CheckView(View view, int index) {
            var containerView = view as RendererContainer;
            if(containerView == null)
                return true;
            bool isSelectedItemTemplate;
            var template = GetTemplate(index, out isSelectedItemTemplate);
            if(containerView.Template == template)
                return true;
            return false;
        }
        /// <summary>
        /// Pushes the container onto its template's free list, creating the list on first use, and
        /// drops the index from the visible cache; views of other types are ignored.
        /// </summary>
        public void RecycleView(View view, int index, int viewType) {
            var rendererContainer = view as RendererContainer;
            if(rendererContainer != null) {
                if(!freeItemViewRenderersCache.ContainsKey(rendererContainer.Template))
                    freeItemViewRenderersCache.Add(rendererContainer.Template, new List<RendererContainer>());
                freeItemViewRenderersCache[rendererContainer.Template].Add(rendererContainer);
                visibleViewsCache.Remove(index);
            }
        }
        public void UpdateView(View view, int index) {
            EnableView(view, index);
        }
        public int GetViewTypeByIndex(int visibleIndex) {
            return (int)collectionView.GetViewTypeByIndex(visibleIndex);
        }

        /// <summary>
        /// Returns null when the index is not in the visible cache or its root element is not a
        /// SwipeContainer.
        /// </summary>
        internal SwipeContainer GetSwipeContainer(int visibleIndex) {
            if(!visibleViewsCache.TryGetValue(visibleIndex, out RendererContainer visibleView))
                return null;
            return visibleView.RootElement as SwipeContainer;
        }

        /// <summary>
        /// Builds one RendererContainer per swipe item on the requested side, rendering a
        /// CustomSwipeItem's View or a SwipeItem's InternalView. An existing renderer is reused,
        /// and the RendererContainer constructor detaches its view from any previous host.
        /// </summary>
        IList<View> IDXSwipeItemsViewProvider.GetSwipeViews(int visibleIndex, DXSwipeGroup swipeGroup) {
            var views = new List<View>();
            var items = TryGetSwipeItems(visibleIndex, swipeGroup);
            if(items != null) {
                foreach(var item in items) {
                    Xamarin.Forms.View itemView = null;
                    var customSwipeItem = item as CustomSwipeItem;
                    if(customSwipeItem != null)
                        itemView = customSwipeItem.View;
                    else {
                        var swipeItem = item as SwipeItem;
                        if(swipeItem != null)
                            itemView = swipeItem.InternalView;
                    }
                    var renderer = Platform.GetRenderer(itemView) ?? Platform.CreateRendererWithContext(itemView, context);
                    Platform.SetRenderer(itemView, renderer);
                    var rendererContainer = new RendererContainer(context, renderer);
                    views.Add(rendererContainer);
                }
            }
            return views;
        }
        /// <summary>
        /// Colors and sizes come out in the same item order as GetSwipeViews, so the native side
        /// can pair them by position; sizes are converted from device-independent units to pixels.
        /// </summary>
        IList<Java.Lang.Integer> IDXSwipeItemsViewProvider.GetSwipeViewColors(int visibleIndex, DXSwipeGroup swipeGroup) {
            var colors = new List<Java.Lang.Integer>();
            var items = TryGetSwipeItems(visibleIndex, swipeGroup);
            if(items != null) {
                foreach(var item in items) {
                    colors.Add(new Java.Lang.Integer(item.ActualBackgroundColor.ToNative()));
                }
            }
            return colors;
        }
        IList<Java.Lang.Integer> IDXSwipeItemsViewProvider.GetSwipeViewSizes(int visibleIndex, DXSwipeGroup swipeGroup) {
            var sizes = new List<Java.Lang.Integer>();
            var items = TryGetSwipeItems(visibleIndex, swipeGroup);
            if(items != null) {
                foreach(var item in items) {
                    sizes.Add(new Java.Lang.Integer(item.ActualSize.ToNative(context)));
                }
            }
            return sizes;
        }
        /// <summary>
        /// Full swipe is allowed for a side only when the container's FullSwipeMode has that side's
        /// flag; rows without a SwipeContainer answer false.
        /// </summary>
        Java.Lang.Boolean IDXSwipeItemsViewProvider.GetAllowFullSwipe(int visibleIndex, DXSwipeGroup swipeGroup) {
            if(!(TryGetSwipeContainer(visibleIndex) is SwipeContainer swipeContainer))
                return new Java.Lang.Boolean(false);
            return new Java.Lang.Boolean(swipeGroup == DXSwipeGroup.Start ? swipeContainer.FullSwipeMode.HasFlag(FullSwipeMode.Start) : swipeContainer.FullSwipeMode.HasFlag(FullSwipeMode.End));
        }
        void IDXSwipeItemsViewProvider.RecycleViews(int visibleIndex, DXSwipeGroup swipeGroup, IList<View> views) {
        }

        /// <summary>
        /// A side can be swiped only for a row in the visible cache whose SwipeContainer has at
        /// least one item on that side.
        /// </summary>
        Java.Lang.Boolean IDXSwipeItemsViewProvider.IsSwipeAllowed(int visibleIndex, DXSwipeGroup swipeGroup)
        {
            if (!visibleViewsCache.TryGetValue(visibleIndex, out RendererContainer visibleView))
                return new Java.Lang.Boolean(false);
            if (visibleView.RootElement is SwipeContainer swipeContainer)
                return new Java.Lang.Boolean((swipeGroup == DXSwipeGroup.Start && swipeContainer.StartSwipeItems.Count > 0)
                    || (swipeGroup == DXSwipeGroup.End && swipeContainer.EndSwipeItems.Count > 0));
            return new Java.Lang.Boolean(false);
        }
        SwipeItemCollection TryGetSwipeItems(int visibleIndex, DXSwipeGroup swipeGroup) {
            var swipeContainer = TryGetSwipeContainer(visibleIndex);
            if(swipeContainer == null)
                return null;
            // Any group other than Start is treated as End.
            return swipeGroup != DXSwipeGroup.Start ? swipeContainer.EndSwipeItems : swipeContainer.StartSwipeItems;
        }
        SwipeContainer TryGetSwipeContainer(int visibleIndex) {
            if(!visibleViewsCache.TryGetValue(visibleIndex, out RendererContainer visibleView))
                return null;
            return visibleView.RootElement as SwipeContainer;
        }

        /// <summary>
        /// Both caches are emptied, and each container, free or visible, first releases its swipe
        /// item styles and is then disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                foreach(var item in freeItemViewRenderersCache) {
                    foreach(var value in item.Value) {
                        this.DisposeSwipeContainerIfNeeded(value);
                        value.Dispose();
                    }
                    item.Value.Clear();
                }
                foreach(var item in visibleViewsCache.Values) {
                    this.DisposeSwipeContainerIfNeeded(item);
                    item.Dispose();
                }
                freeItemViewRenderersCache.Clear();
                visibleViewsCache.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rendered element of a swipe row is its ItemView, so that element's parent is checked
        /// for a SwipeContainer whose start and end items release their styles.
        /// </summary>
        void DisposeSwipeContainerIfNeeded(RendererContainer container) {
            var swipeContainer = container.Element?.Parent as SwipeContainer;
            if(swipeContainer != null) {
                foreach(var item in swipeContainer.StartSwipeItems) {
                    item.ReleaseStyles();
                }
                foreach(var item in swipeContainer.EndSwipeItems) {
                    item.ReleaseStyles();
                }
            }
        }
    }

    /// <summary>
    /// Android ViewGroup holding a single Xamarin.Forms renderer view, turning Android measure and
    /// layout passes into Xamarin.Forms Measure and Layout calls. RootElement is the element bound
    /// to data, which for swipe rows is the SwipeContainer rather than the rendered ItemView.
    /// </summary>
    public class RendererContainer : ViewGroup {
        IVisualElementRenderer renderer;

        public RendererContainer(Context context, IVisualElementRenderer renderer, Xamarin.Forms.Element rootElement = null) : base(context) {
            this.renderer = renderer;
            RootElement = rootElement ?? renderer.Element;
            // An Android view can have only one parent, so a renderer view still attached
            // elsewhere is detached first; this clears every child of that old parent.
            if(renderer.View.Parent != null)
                ((ViewGroup)renderer.View.Parent).RemoveAllViews();
            AddView(renderer.View);
        }
        internal Xamarin.Forms.Element RootElement { get;private set; }
        internal DataTemplate Template { get;set; }
        /// <summary>
        /// A container with zero alpha counts as hidden and skips real measuring and layout.
        /// </summary>
        internal bool IsVisible => Alpha > 0;
        internal VisualElement Element => renderer?.Element;
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            if(!IsVisible) {
                // Hidden containers take the sizes offered by the specs without measuring the
                // element.
                SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
                return;
            }
            var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);

            // Unspecified mode means no limit, so the element is measured against infinity;
            // otherwise pixels become device-independent units, e.g. 600 px at density 2 gives
            // 300.
            var widthConstraint = widthMode == MeasureSpecMode.Unspecified
                ? double.PositiveInfinity
                : Context.FromPixels(MeasureSpec.GetSize(widthMeasureSpec));
            var heightConstraint = heightMode == MeasureSpecMode.Unspecified
                ? double.PositiveInfinity
                : Context.FromPixels(MeasureSpec.GetSize(heightMeasureSpec));

            var sizeRequest = Element.Measure(widthConstraint, heightConstraint, MeasureFlags.IncludeMargins).Request;
            SetMeasuredDimension(CalculateSize(widthMode,widthConstraint,sizeRequest.Width), CalculateSize(heightMode, heightConstraint, sizeRequest.Height));
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                renderer.View.RemoveFromParent();
                if(renderer.Element != null)
                    renderer.Element.Parent = null;
                renderer.Dispose();
                this.RemoveFromParent();
                renderer = null;
                RootElement = null;
                Template = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            if(!IsVisible)
                return;
            var width = Context.FromPixels(r - l);
            var height = Context.FromPixels(b - t);

            // A width and height of -1 mark an element that has not been laid out. Once it has
            // been, its bounds and those of its visual descendants are reset, so the layout below
            // is applied again even when the size is unchanged.
            if(Element.Width != -1 && Element.Height != -1)
                InvalidateLayout(Element);

            Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(renderer.Element, new Rectangle(0, 0, width, height));
            renderer.UpdateLayout();
        }
        public override void RequestLayout() {
            base.RequestLayout();
        }

        /// <summary>
        /// In device-independent units: AtMost with 300 available and a request of 120 gives 120,
        /// Exactly gives 300, and Unspecified gives the request itself; the result is then
        /// converted back to pixels.
        /// </summary>
        int CalculateSize(MeasureSpecMode specMode, double availableSize, double measuredSize) {
            double result;
            switch(specMode) {
                case MeasureSpecMode.AtMost:
                    result = global::System.Math.Min(measuredSize, availableSize);
                    break;
                case MeasureSpecMode.Unspecified:
                    result = measuredSize;
                    break;
                case MeasureSpecMode.Exactly:
                    result = availableSize;
                    break;
                default:
                    result = 0;
                    break;  // the case is impossible
            }
            return (int)Context.ToPixels(result);
        }

        void InvalidateLayout(Xamarin.Forms.VisualElement root) {
            root.Layout(new Rectangle(0, 0, -1, -1));

            foreach(Xamarin.Forms.Element element in root.LogicalChildren)
                if(element is Xamarin.Forms.VisualElement visualChild)
                    InvalidateLayout(visualChild);
        }


    }
}
