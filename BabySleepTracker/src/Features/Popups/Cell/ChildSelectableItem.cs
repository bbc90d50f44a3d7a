/*
 * Wraps a child record as an initially unselected popup item keyed by its database id and name,
 * adding a computed age string and a light/dark color pair.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Popups.Cell
{
    public sealed class ChildSelectableItem : SelectableItem<int>
    {
        public ChildSelectableItem(ChildDto child) : base(child.DbId, child.Name, false)
        {
            string ageString = AgeHelper.GetAgeStringInYearsMonthDays(child.Birthday, NodaTimeHelper.Today, ", ");

            // An empty or null age string falls back to the localized newborn label.
            if (String.IsNullOrEmpty(ageString))
            {
                ageString = LocalizedResources.Newborn_Boy;
            }

            AgeString = ageString;

            // The child's light and dark colors are passed through unchanged.
            ColorModel = new LightDarkModel(child.ColorLight, child.ColorDark);
        }

        public string AgeString { get; }
        public LightDarkModel ColorModel { get; }
    }
}
