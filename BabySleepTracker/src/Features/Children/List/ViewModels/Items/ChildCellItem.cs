/*
 * Wraps one ChildDto for display in the children list, exposing its name, colour pair, age strings
 * and a selection flag for the cell.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Children;

namespace BabySleepTracker.Features.Children.List.ViewModels.Items
{
    public sealed class ChildCellItem : CellItemBase
    {
        #region Fields

        private bool _isSelected;

        #endregion
        
        #region Build-in

        public ChildCellItem(ChildDto innerItem)
        {
            InnerItem = innerItem;
            // Copied once from the DTO; with a private setter, the flag changes only when the list
            // rebuilds its cells.
            IsSelected = innerItem.IsSelected;

            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        #endregion
        
        #region Properties
        
        public ChildDto InnerItem { get; }

        public string Name => InnerItem.Name;
        
        public LightDarkModel ColorModel { get; }
        
        public string FullAge => AgeHelper.GetAgeString(InnerItem.Birthday);
        
        /// <summary>
        /// Both age strings are computed on each read from Birthday, the weeks form against
        /// NodaTimeHelper.Today.
        /// </summary>
        public string AgeInWeeks => AgeHelper.GetAgeStringInWeeks(InnerItem.Birthday, NodaTimeHelper.Today);

        #endregion
        
        #region Private methods

        public bool IsSelected
        {
            get => _isSelected;
            private set => SetProperty(ref _isSelected, value);
        }

        #endregion
    }
}
