/*
 * Chooses the row template for the adviser list from the device type rather than from the item.
 * Phones get a single-adviser cell, and other devices get a two-adviser cell.
 */
using BabySleepTracker.Areas.Adviser.AdviserList.Cells;
using BabySleepTracker.Areas.Adviser.AdviserList.ViewModels.Items;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Adviser.AdviserList.Infrastructure
{
    public sealed class AdviserTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _phoneTemplate = new DataTemplate(typeof(AdviserCell));

        private readonly DataTemplate _tabletTemplate = new DataTemplate(typeof(AdviserDoubleCell));
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item and container are ignored, so every row on a device uses the same template;
            // this matches how the view model pairs items on non-phones.
            return DeviceHelper.IsPhone ? _phoneTemplate : _tabletTemplate;
        }
    }
}
