/*
 * Base for bindable models. SetProperty assigns the backing field and raises PropertyChanged only
 * when the default equality comparer reports a different value, so assigning an unchanged value
 * stays silent.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BabySleepTracker.Models;

public abstract class NotifyObject : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	public void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

	protected void SetProperty<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null)
	{
		if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
			return;
		oldValue = newValue;
		OnPropertyChanged(propertyName);
	}
}
