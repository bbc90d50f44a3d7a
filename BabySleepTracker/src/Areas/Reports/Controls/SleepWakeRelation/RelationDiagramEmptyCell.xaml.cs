/*
 * A stack layout for an empty diagram cell, whose content is defined in its compiled XAML markup.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.SleepWakeRelation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RelationDiagramEmptyCell : StackLayout
    {
        public RelationDiagramEmptyCell()
        {
            // Builds the children declared in XAML; they don't exist until this returns.
            InitializeComponent();
        }
    }
}
