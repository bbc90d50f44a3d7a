/*
 * Holds Android resource ids for XML resources, a generic Xamarin.Forms renderer that hands
 * element setup, property updates and theme changes to a wrapper, and a check for the main thread.
 * When a new element arrives, the renderer initializes the wrapper, adopts the wrapper's native
 * control and then connects it. It disconnects the wrapper when the element is replaced or the
 * renderer is disposed.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;

using DevExpress.XamarinForms.Core.Themes;
using DevExpress.XamarinForms.Core.Utils;
using DevExpress.XamarinForms.Core.Wrappers;

using JavaObject = Java.Lang.Object;

using Looper = Android.OS.Looper;

namespace DevExpress.XamarinForms.Core.Android {
	public partial class Resource {
		public class Xml {
			public static int image_share_filepaths = 2131755008;
			public static int standalone_badge = 2131755009;
			public static int standalone_badge_gravity_bottom_end = 2131755010;
			public static int standalone_badge_gravity_bottom_start = 2131755011;
			public static int standalone_badge_gravity_top_start = 2131755012;
			public static int standalone_badge_offset = 2131755013;

			/// <summary>
			/// Runs ResourceIdManager.UpdateIdValues once, before any of these fields is first
			/// read.
			/// </summary>
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
		}
	}
}

namespace DevExpress.XamarinForms.Core.Android {
	public class DXViewRenderer<V, N> : Xamarin.Forms.Platform.Android.ViewRenderer<V, N>, IThemeChangingHandler where V : Xamarin.Forms.View where N : global::Android.Views.View {
		protected readonly DXViewWrapper<V, N> wrapper;

		internal DXViewWrapper<V, N> Wrapper { get { return wrapper; } }

		public DXViewRenderer(global::Android.Content.Context context, DXViewWrapper<V, N> wrapper) : base(context) {
			this.wrapper = wrapper;
		}
		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<V> e) {
			base.OnElementChanged(e);
			if(e.OldElement != null) {
				// Disconnecting here leaves the wrapper unconnected before it is initialized again
				// for the new element.
				DisconnectWrapperIfNeeded();
			}
			if(e.NewElement != null) {
				wrapper.Initialize(Element, Context);
				// Calls SetNativeControl only when the wrapper supplies a different view, so an
				// already adopted control is not set again.
				if(Control != wrapper.Control) {
					SetNativeControl(wrapper.Control);
				}
				wrapper.Connect();
			}
		}
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// The wrapper sees each property change before the base renderer handles it.
			wrapper.UpdateValue(e.PropertyName);
			base.OnElementPropertyChanged(sender, e);
		}
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
			// Measures the native control with the same specs and reports its size as the
			// renderer's own.
			Control.Measure(widthMeasureSpec, heightMeasureSpec);
			SetMeasuredDimension(Control.MeasuredWidth, Control.MeasuredHeight);
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				DisconnectWrapperIfNeeded();
			}
			base.Dispose(disposing);
		}
		void DisconnectWrapperIfNeeded() {
			// Both element replacement and Dispose reach here, so the IsConnected check keeps a
			// wrapper from being disconnected twice.
			if(wrapper.IsConnected)
				wrapper.Disconnect();
		}
		void IThemeChangingHandler.OnThemeChanged() {
			((IThemeChangingHandler)wrapper).OnThemeChanged();
		}
	}
}

namespace DevExpress.XamarinForms.Core.Android.Utils {
	internal class ThreadUtilsService : JavaObject, IPlatformThreadUtilsService {
		/// <summary>
		/// A thread with no looper gets null from MyLooper, so it reports false.
		/// </summary>
		public bool IsMainThread { get { return Looper.MyLooper() == Looper.MainLooper; } }
	}
}
