/*
 * Lets the user view, reorder, enable or disable, and reset the sleep statistics settings, split
 * into tabs by mode. InitAsync loads the ordered list for the current mode from the repository on
 * a background task and rebuilds Items from it. Enable/disable and reset both save through the
 * repository and then call InitAsync, while reordering only saves. InputTransparent works as a
 * busy flag that stops tab switches and item menus while one is running.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.ViewModels.Base;
using BabySleepTracker.Features.Settings.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsSleepsStats;

public sealed class SettingsSleepStatsViewModel : SettingsBaseViewModel
{
	private readonly ISleepStatsRepository _sleepStatsRepository;

	/// <summary>
	/// Starts true so the first load shows the active set; tab Id 0 sets it to true and any other
	/// Id sets it to false.
	/// </summary>
	private bool _isActiveMode = true;

	/// <summary>
	/// Each read builds a new command, and every item built in InitAsync gets one that routes taps
	/// to OnShowItemMenu.
	/// </summary>
	private ICommand ShowItemMenuCommand => CommandHelper.Create<StatsSettingsItemViewModel>(OnShowItemMenu);

	public SettingsSleepStatsViewModel()
	{
		_sleepStatsRepository = DependencyContainer.Current.Resolve<ISleepStatsRepository>();
	}

	protected override async Task OnChangeTab(ISelectable<int> item)
	{
		if (item == null || InputTransparent)
		{
			return;
		}
		// Set before the reload so taps made during it are ignored.
		InputTransparent = true;
		SelectableHelper.SetSelection(item, Tabs);
		_isActiveMode = item.Id == 0;
		await InitAsync();
		InputTransparent = false;
	}

	private async Task OnShowItemMenu(StatsSettingsItemViewModel item)
	{
		if (item == null || InputTransparent)
		{
			return;
		}
		InputTransparent = true;
		// The menu has one entry: Disable, marked destructive, for an enabled item, or Enable
		// otherwise. Any other result, such as a dismissed menu, changes nothing.
		string text = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(item.Text)
		{
			Items = { (item.IsEnabled ? new ContextMenuSelectableItem(LocalizedResources.Disable_Verb, isDestruction: true) : new ContextMenuSelectableItem(LocalizedResources.Enable_Verb, isDestruction: false)) }
		});
		if (text == LocalizedResources.Disable_Verb || text == LocalizedResources.Enable_Verb)
		{
			await OnEnableDisable(item);
		}
		InputTransparent = false;
	}

	protected override async Task OnChangeSettingsOrder()
	{
		if (InputTransparent)
		{
			return;
		}
		ShowAnimation();
		// Renumbers Order to match list positions (the third item gets Order 2), then saves all
		// items in one call.
		for (int i = 0; i < Items.Count; i++)
		{
			Items[i].InnerItem.Order = i;
		}
		IEnumerable<SleepStatsDto> itemsForUpdate = Items.Select((StatsSettingsItemViewModel x) => x.InnerItem as SleepStatsDto);
		await Task.Run(delegate
		{
			_sleepStatsRepository.AddOrUpdate(itemsForUpdate, withTrigger: true);
		});
		HideAnimation();
	}

	protected override async Task OnReset()
	{
		if (InputTransparent)
		{
			return;
		}
		ShowAnimation();
		if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Settings_ResetToDefault))
		{
			// Clears the stored rows before the defaults are written, and runs on the calling
			// thread.
			_sleepStatsRepository.Delete(withTrigger: true);
			IEnumerable<SleepStatsDto> defaultItems = InitialDataHelper.CreateDefaultSleepListSettings();
			await Task.Run(delegate
			{
				_sleepStatsRepository.AddOrUpdate(defaultItems, withTrigger: true);
			});
			await InitAsync();
		}
		HideAnimation();
	}

	private async Task OnEnableDisable(StatsSettingsItemViewModel item)
	{
		SleepStatsDto sleepStatsDto = (SleepStatsDto)item.InnerItem;
		// Flips the flag on the item's own DTO, then saves it and reloads the list.
		sleepStatsDto.IsEnabled = !sleepStatsDto.IsEnabled;
		await Task.Run(delegate
		{
			_sleepStatsRepository.AddOrUpdate(sleepStatsDto, withTrigger: true);
		});
		await InitAsync();
	}

	public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
	{
		// Loads on first appearance or when the navigation parameters ask for a refresh; otherwise
		// the current list is kept.
		if (navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey) || !base.IsInitCompleted)
		{
			base.IsInitCompleted = true;
			ShowAnimation();
			await InitAsync();
			HideAnimation();
		}
	}

	private async Task InitAsync()
	{
		IReadOnlyCollection<SleepStatsDto> enumerable = await Task.Run(() => _sleepStatsRepository.GetOrdered(_isActiveMode));
		List<StatsSettingsItemViewModel> list = new List<StatsSettingsItemViewModel>();
		foreach (SleepStatsDto item in enumerable)
		{
			StatsSettingsItemViewModel statsSettingsItemViewModel = new StatsSettingsItemViewModel(item)
			{
				TapCommand = ShowItemMenuCommand
			};
			list.Add(statsSettingsItemViewModel);
		}
		Items.ReplaceRange(list);
		// Raised by hand so bindings re-read NoItems after the list is replaced.
		OnPropertyChanged("NoItems");
	}
}
