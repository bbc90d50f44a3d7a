/*
 * Selectable view model for a sleep tag, keyed by the tag's DbId, that starts unselected and
 * carries the tag's light and dark colors.
 */
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
	public sealed class SelectableTagItemViewModel : SelectableItem<int>
	{
		bool _isSelected;

		public SelectableTagItemViewModel(SleepTagDto tag)
			: base(tag.DbId, tag.Text, false)
		{
			ColorModel = new LightDarkModel(tag.ColorLight, tag.ColorDark);
		}

		public override bool IsSelected
		{
			get => _isSelected;
			set
			{
				SetProperty(ref _isSelected, value);
				// IsNotSelected is derived, so its change has to be raised by hand each time
				// IsSelected is set.
				OnPropertyChanged(nameof(IsNotSelected));
			}
		}

		public bool IsNotSelected => !IsSelected;

		public LightDarkModel ColorModel { get; }
	}
}
