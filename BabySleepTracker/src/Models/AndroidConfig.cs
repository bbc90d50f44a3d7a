/*
 * Carries the Android notification channel id as a plain settable value.
 */
namespace BabySleepTracker.Models;

public sealed class AndroidConfig
{
	public string AndroidNotificationChannelId { get; set; }
}
