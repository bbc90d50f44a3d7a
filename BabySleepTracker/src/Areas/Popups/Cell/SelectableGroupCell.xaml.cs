/*
 * A StackLayout whose children are declared in its paired XAML, which is compiled at build time.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Core.Interfaces;
using BabySleepTracker.Areas.Common.Infrastructure;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Helpers;
using Xamarin.Forms.Internals;
using XamarinForms.Core.Controls.Layouts;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Popups.Cell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectableGroupCell : StackLayout
    {
        public SelectableGroupCell()
        {
            // Creates the children declared in the XAML; any named elements are null before this
            // call.
            InitializeComponent();
        }
    }
}
