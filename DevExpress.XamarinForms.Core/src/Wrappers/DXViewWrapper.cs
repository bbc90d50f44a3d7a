/*
 * Pairs a Xamarin.Forms element with an Android view that subclasses build, and refreshes it on
 * theme changes. Each instance registers itself for theme notifications on construction;
 * Initialize then creates the native view and calls Setup.
 */
using Android.Content;
using DevExpress.XamarinForms.Core.Themes;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Core.Wrappers {
	public abstract class DXViewWrapper<TVirtualControl, TNativeControl> : IThemeChangingHandler where TVirtualControl : VisualElement where TNativeControl : global::Android.Views.View {
		public TVirtualControl Element { get; private set; }
		public TNativeControl Control { get; private set; }
		public Context Context { get; private set; }
		public bool IsConnected { get; private set; }
		public virtual void Setup() { }
		public virtual void Connect() {
			IsConnected = true;
		}
		public virtual void Disconnect() {
			IsConnected = false;
		}
		public virtual void UpdateTheme() {
			UpdateAll();
		}
		public virtual void UpdateValue(string property) { }
		public virtual void UpdateAll() { }
		public DXViewWrapper() {
			ThemeManager.AddThemeChangedHandler(this);
		}
		public void Initialize(TVirtualControl element, Context context) {
			Element = element;
			Context = context;
			// Element and Context are assigned first so CreateNativeView overrides can use them;
			// Setup runs only once Control exists.
			Control = CreateNativeView();
			Setup();
		}
		public abstract TNativeControl CreateNativeView();
		void IThemeChangingHandler.OnThemeChanged() {
			// Ignores theme changes before Initialize or after the native view's Java handle is
			// released.
			if(Control == null || Control.Handle == System.IntPtr.Zero) return;
			UpdateTheme();
		}
	}
}
