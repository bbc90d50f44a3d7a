// Stands in for the XAML namespace of Xamarin.CommunityToolkit: maps its xmlns to the namespaces
// whose elements the app's XAML uses.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
