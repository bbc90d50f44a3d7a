/*
 * Wraps a child record as an initially unselected item keyed by its database id and labelled with
 * its name, and works out its age text and light/dark colours once, at construction.
 */
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public sealed class ChildSelectableItem : SelectableItem<int>
    {
        public ChildSelectableItem(ChildDto child) : base(child.DbId, child.Name, false)
        {
            // The age runs from the birthday to today, with its parts joined by a comma and space.
            string age = AgeHelper.GetAgeStringInYearsMonthDays(child.Birthday, NodaTimeHelper.Today, ", ");

            // When the helper returns null or empty text, the localized newborn label is shown
            // instead.
            if (string.IsNullOrEmpty(age))
            {
                age = LocalizedResources.Newborn_Boy;
            }

            AgeString = age;
            ColorModel = new LightDarkModel(child.ColorLight, child.ColorDark);
        }

        public string AgeString { get; }

        public LightDarkModel ColorModel { get; }
    }
}
