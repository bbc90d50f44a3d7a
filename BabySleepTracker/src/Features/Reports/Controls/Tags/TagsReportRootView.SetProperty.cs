using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BabySleepTracker.Features.Reports.Controls.Tags
{
    public partial class TagsReportRootView : ReportsControlBase
    {
        /// <summary>
        /// Assigns the backing field and raises PropertyChanged only when the value differs, as
        /// NotifyObject.SetProperty does for models.
        /// </summary>
        private void SetProperty<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
                return;
            oldValue = newValue;
            OnPropertyChanged(propertyName);
        }
    }
}
