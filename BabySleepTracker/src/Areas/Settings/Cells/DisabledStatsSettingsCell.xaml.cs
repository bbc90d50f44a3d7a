/*
 * Code-behind for a settings view whose layout comes entirely from the linked XAML file.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Cells
{
	[XamlFilePath("Areas/Settings/Cells/DisabledStatsSettingsCell.xaml")]
	public partial class DisabledStatsSettingsCell : ContentView
	{
		public DisabledStatsSettingsCell()
		{
			// Builds this view's child elements from that XAML markup.
			InitializeComponent();
		}
	}
}
