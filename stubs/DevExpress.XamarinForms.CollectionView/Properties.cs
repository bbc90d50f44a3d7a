// Stands in for the XAML namespace of DevExpress' collection view: maps its xmlns to the CLR namespace.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/collectionview", "DevExpress.XamarinForms.CollectionView")]
