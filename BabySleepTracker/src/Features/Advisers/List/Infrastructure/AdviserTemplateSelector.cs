/*
 * Picks the cell template by device type, ignoring the item: phones get an AdviserCell, and every
 * other device gets an AdviserDoubleCell.
 */
using BabySleepTracker.Features.Advisers.List.Cells;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Advisers.List.Infrastructure
{
	public sealed class AdviserTemplateSelector : DataTemplateSelector
	{
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
			=> DeviceHelper.IsPhone ? _phoneTemplate : _tabletTemplate;

		#region Fields

		/// <summary>
		/// Both templates are created once per selector, and that same instance is returned for
		/// every item.
		/// </summary>
		private readonly DataTemplate _phoneTemplate = new DataTemplate(typeof(AdviserCell));
		private readonly DataTemplate _tabletTemplate = new DataTemplate(typeof(AdviserDoubleCell));

		#endregion
	}
}
