/*
 * Exposes iOS device traits read through Xamarin.Forms DependencyService. The safe-area and Pro
 * Max flags are fetched once and cached in nullable fields. HasICloud is set by callers.
 */
using BabySleepTracker.Infrastructure.PlatformServices;
using Xamarin.Forms;

namespace BabySleepTracker.Models;

public sealed class IosConfig
{
	private bool? _withSafeArea;
	private bool? _isProMaxModel;

	public bool HasICloud { get; set; }

	public bool WithSafeArea
	{
		get
		{
			if (_withSafeArea is not null)
				return _withSafeArea.Value;

			return (bool)(_withSafeArea = DependencyService.Get<IIosDependencyService>().IsDeviceWithSafeArea);
		}
	}
	
	public bool IsPhoneProMax
	{
		get
		{
			if (_isProMaxModel is not null)
				return (bool)_isProMaxModel;

			return (bool)(_isProMaxModel = DependencyService.Get<IAppleModelService>().IsProMax);
		}
	}
	
	/// <summary>
	/// Not cached: the service is queried on every read.
	/// </summary>
	public bool IsSmallScreen => DependencyService.Get<IAppleModelService>().Is5SOrSE2016;
}
