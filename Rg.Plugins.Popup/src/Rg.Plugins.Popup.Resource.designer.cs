#pragma warning disable 1591

namespace Rg.Plugins.Popup {
	
	
	/// <summary>
	///  Rg.Plugins.Popup library resources.
	/// </summary>
	public partial class Resource {
		
		public partial class Style {
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
