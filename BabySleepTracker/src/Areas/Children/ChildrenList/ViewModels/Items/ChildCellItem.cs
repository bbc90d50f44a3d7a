/*
 * Presents a child record as a list cell, exposing its name, a light/dark colour pair and age
 * strings computed against today's date. Selection state is copied from the record once at
 * construction and afterwards changes only within the class, with change notification.
 */
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using System;
using XamarinForms.Core.Controls;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Children.ChildrenList.ViewModels.Items
{
    public sealed class ChildCellItem : CellItemBase
    {
        private bool _isSelected;

        public ChildCellItem(ChildDto innerItem)
        {
            InnerItem = innerItem;
            IsSelected = innerItem.IsSelected;
            ColorModel = new LightDarkModel(innerItem.Color, innerItem.DarkColor);
        }

        public ChildDto InnerItem { get; }

        public string Name => InnerItem.Name;
        public LightDarkModel ColorModel { get; }

        public string FullAge
        {
            get
            {
                // Computed on every read, so the text follows the current date.
                var fullAge = AgeHelper.GetAgeStringInYearsMonthDays(InnerItem.Birthday, DateTime.Today, ", ");

                // Null or empty age text falls back to the localized newborn label.
                if (string.IsNullOrEmpty(fullAge)) fullAge = LocalizedResources.Newborn_Boy;

                return fullAge;
            }
        }

        public string AgeInWeeks => AgeHelper.GetAgeStringInWeeks(InnerItem.Birthday, DateTime.Today);

        public bool IsSelected
        {
            get => _isSelected;
            private set => SetProperty(ref _isSelected, value);
        }
    }
}
