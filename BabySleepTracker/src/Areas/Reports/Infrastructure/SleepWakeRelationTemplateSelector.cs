/*
 * Chooses the list cell template: a RelationDiagramEmptyCellItem gets the empty cell and any other
 * item gets the default diagram cell. Both templates are created once per selector and reused.
 */
using BabySleepTracker.Areas.Reports.Controls.SleepWakeRelation;
using BabySleepTracker.Areas.Reports.ViewModels.RelationDiagram;
using BabySleepTracker.Areas.Reports.ViewModels.SleepWakeRelation;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Infrastructure
{
	public sealed class SleepWakeRelationTemplateSelector : DataTemplateSelector
	{
		private readonly DataTemplate _defaultTemplate = new DataTemplate(typeof(RelationDiagramCell));

		private readonly DataTemplate _emptyTemplate = new DataTemplate(typeof(RelationDiagramEmptyCell));
				
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is RelationDiagramEmptyCellItem)
			{
				return _emptyTemplate;
			}

			return _defaultTemplate;
		}
	}
}
