/*
 * Xamarin.Forms content view whose constructor just loads its XAML-declared layout.
 */
using BabySleepTracker.Areas.Norms.NormEditor.ViewModels.Items;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Norms.NormEditor.Controls;

public partial class NormEditorInputEmptyCell : ContentView
{
	public NormEditorInputEmptyCell()
	{
		// Builds the child elements defined in the paired XAML.
		InitializeComponent();
	}
}
