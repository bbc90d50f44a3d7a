/*
 * Code-behind for the topic card, whose layout, bindings and tap handling all come from its
 * compiled XAML.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Adviser.List.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserContentControl : Frame
    {
        public AdviserContentControl()
        {
            // Bindings are OneTime, so the card takes the item's values when BindingContext is set
            // and ignores later property changes.
            InitializeComponent();
        }
    }
}
