/*
 * Picks the cell template for relation diagram items: empty-cell items get the empty template and
 * every other item the default one. Both templates are created once per selector and reused for
 * all items.
 */
using BabySleepTracker.Features.Reports.Controls.SleepWakeRelation;
using BabySleepTracker.Features.Reports.ViewModels.RelationDiagram;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Infrastructure
{
    public sealed class SleepWakeRelationTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _defaultTemplate = new DataTemplate(typeof(RelationDiagramCell));
        private readonly DataTemplate _emptyTemplate = new DataTemplate(typeof(RelationDiagramEmptyCell));

        /// <inheritdoc />
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            => item is RelationDiagramEmptyCellItem ? _emptyTemplate : _defaultTemplate;
    }
}
