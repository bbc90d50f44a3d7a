/*
 * Wraps a child DTO as a list cell. It passes the name through and derives a colour pair and two
 * age strings from the DTO.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Children.List.ViewModels.Items
{
    public sealed class ChildCellItem : CellItemBase
    {
        // ==============================
        // Constructors
        // ==============================

        public ChildCellItem(ChildDto innerItem)
        {
            InnerItem = innerItem;

            // Selection is copied from the DTO once, and the setter is private, so a changed
            // selection shows only when the list builds new cells.
            IsSelected = innerItem.IsSelected;
            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        // ==============================
        // Fields
        // ==============================

        private bool _isSelected;

        // ==============================
        // Properties
        // ==============================

        public ChildDto InnerItem { get; }

        public string Name => InnerItem.Name;

        public LightDarkModel ColorModel { get; }

        /// <summary>
        /// Both age strings are computed from the birthday on every read; the weeks value is
        /// measured against NodaTimeHelper.Today.
        /// </summary>
        public string FullAge => AgeHelper.GetAgeString(InnerItem.Birthday);

        public string AgeInWeeks => AgeHelper.GetAgeStringInWeeks(InnerItem.Birthday, NodaTimeHelper.Today);

        public bool IsSelected
        {
            get => _isSelected;
            private set => SetProperty(ref _isSelected, value);
        }
    }
}
