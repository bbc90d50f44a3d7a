/*
 * Code-behind that only loads the XAML layout onto the tappable border base class.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;

namespace BabySleepTracker.Features.Popups.Cell
{
    public partial class ContextMenuCell : InputBorderWithTap
    {
        #region constructor
        
        /// <summary>
        /// Without InitializeComponent, the markup's label and bindings are never built.
        /// </summary>
        public ContextMenuCell()
            => InitializeComponent();
        
        #endregion
    }
}
