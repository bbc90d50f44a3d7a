/*
 * Picks the list's cell template from the device kind alone, ignoring the item: phones get
 * AdviserCell, everything else gets AdviserDoubleCell.
 */
using BabySleepTracker.Areas.Adviser.List.Cells;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Adviser.List.Infrastructure
{
    public sealed class AdviserTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Both templates are created once per selector and returned for every item rather than
        /// rebuilt on each call.
        /// </summary>
        private readonly DataTemplate _phoneTemplate = new DataTemplate(typeof(AdviserCell));
        private readonly DataTemplate _tabletTemplate = new DataTemplate(typeof(AdviserDoubleCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
            DeviceHelper.IsPhone
                ? _phoneTemplate
                : _tabletTemplate;
    }
}
