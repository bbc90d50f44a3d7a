/*
 * Code-behind that only builds the markup, which binds selection, tap command and text to an
 * ISelectable.
 */
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Controls.Selectors;
using BabySleepTracker.Infrastructure.Helpers;
using System.Runtime.CompilerServices;

namespace BabySleepTracker.Features.Popups.Cell
{
    public partial class SelectableCell : SelectorLayout
    {
        public SelectableCell()
        {
            // Loads the markup; without this call the cell has no label or bindings.
            InitializeComponent();
        }
    }
}
