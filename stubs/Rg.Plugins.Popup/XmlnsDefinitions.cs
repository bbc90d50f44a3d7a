// Stand-in for Rg.Plugins.Popup's XAML namespace: "http://rotorgames.com" names its pages and animations.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]
