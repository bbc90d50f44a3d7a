/*
 * Backs the screen that creates or edits a sleep tag. OnAppearingAsync loads the tag passed in
 * navigation parameters, or an empty one, and keeps it as the baseline. Edits to the text and
 * colours re-evaluate IsValid against that baseline. Saving rejects text already used by another
 * cached tag and gives a new tag the next order number. It then writes through the repository on a
 * background thread, clears the tag cache, queues a refresh for the tags settings page and
 * navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using CommandHelper = BabySleepTracker.Infrastructure.Helpers.CommandHelper;

namespace BabySleepTracker.Areas.Settings.Tags.Editor;

public sealed class TagEditorViewModel : ViewModelBase
{
    private readonly ISleepTagRepository _sleepTagRepository;
    /// <summary>
    /// This is the baseline loaded on appearing. DbId 0 marks a tag that has not been saved yet,
    /// which OnSave uses to decide whether to assign an order.
    /// </summary>
    private SleepTagDto _originalItem = new();

    /// <summary>
    /// The single space keeps IsValid false until real data is loaded, because whitespace-only text
    /// is rejected.
    /// </summary>
    private string _textInput = " ";
    private string _colorLight = null!;
    private string _colorDark = null!;

    public TagEditorViewModel()
    {
        _sleepTagRepository = DependencyContainer.Current.Resolve<ISleepTagRepository>();
    }

    public ICommand SaveCommand => CommandHelper.Create(OnSave);
    public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectLightColor);
    public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);

    private async Task OnSave()
    {
        if (!IsValid)
        {
            return;
        }

        if (InputTransparent)
        {
            return;
        }

        // The duplicate check is an exact, case-sensitive match against every other cached tag,
        // skipping the one being edited by DbId. IsValid compares the text to the baseline
        // ignoring case, so changing only "nap" to "Nap" cannot be saved.
        var duplicate = InMemoryCache.Tags.Values.Any(x => x.DbId != _originalItem.DbId && x.Text == TextInput);
        if (duplicate)
        {
            await PopupManager.ShowErrorAsync(LocalizedResources.NewTagError);
            return;
        }

        ShowAnimation();

        var dto = new SleepTagDto
        {
            DbId = _originalItem.DbId,
            Text = TextInput,
            ColorLight = ColorLight,
            ColorDark = ColorDark,
            Order = _originalItem.Order
        };

        // A new tag goes after the highest cached order: with orders 0, 1 and 4 it gets 5, and
        // with an empty cache it gets 0.
        if (_originalItem.DbId == 0)
        {
            var lastOrder = -1;
            if (InMemoryCache.Tags.Any())
            {
                lastOrder = InMemoryCache.Tags.Values.Max(x => x.Order);
            }
            dto.Order = lastOrder + 1;
        }

        await Task.Run(() => _sleepTagRepository.AddOrUpdate(dto));

        InMemoryCache.Tags = null!;

        NavigationHelper.Add(nameof(TagsSettingsPage), NeedRefreshDataKey);
        await Shell.Current.GoBack();

        HideAnimation();
    }

    private async Task OnSelectLightColor()
    {
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        var (success, hexResult) = await PopupManager.ShowColorPickerAsync(ColorLight);
        if (success)
        {
            ColorLight = hexResult;
        }

        InputTransparent = false;
    }

    private async Task OnSelectDarkColor()
    {
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        var (success, hexResult) = await PopupManager.ShowColorPickerAsync(ColorDark);
        if (success)
        {
            ColorDark = hexResult;
        }

        InputTransparent = false;
    }

    public string TextInput
    {
        get => _textInput;
        set
        {
            SetProperty(ref _textInput, value);
            OnPropertyChanged(nameof(IsValid));
        }
    }

    public string ColorLight
    {
        get => _colorLight;
        private set
        {
            SetProperty(ref _colorLight, value);
            OnPropertyChanged(nameof(IsValid));
        }
    }

    public string ColorDark
    {
        get => _colorDark;
        private set
        {
            SetProperty(ref _colorDark, value);
            OnPropertyChanged(nameof(IsValid));
        }
    }

    /// <summary>
    /// The form is valid only with non-blank text and at least one change from the baseline. Text
    /// is compared ignoring case, and colours are compared exactly.
    /// </summary>
    public bool IsValid => !string.IsNullOrWhiteSpace(TextInput)
                           && (!string.Equals(TextInput, _originalItem.Text, StringComparison.OrdinalIgnoreCase)
                               || !string.Equals(ColorLight, _originalItem.ColorLight)
                               || !string.Equals(ColorDark, _originalItem.ColorDark));

    public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
    {
        // Reloads only on the first appearance or when a refresh key arrives. Returning from
        // another page otherwise keeps unsaved edits.
        if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
        {
            IsInitCompleted = true;

            ShowAnimation();

            var original = ParseNavParameters(navParameters, TagEditorPage.TagKey, new SleepTagDto());
            _originalItem = original.Clone();
            // The backing fields are assigned directly with explicit notifications so IsValid is
            // not raised for each one; it is raised once below, after everything is set.
            _textInput = original.Text;
            OnPropertyChanged(nameof(TextInput));
            _colorLight = original.ColorLight;
            OnPropertyChanged(nameof(ColorLight));
            _colorDark = original.ColorDark;
            OnPropertyChanged(nameof(ColorDark));

            HideAnimation();
        }

        OnPropertyChanged(nameof(IsValid));
        return base.OnAppearingAsync(navParameters);
    }
}
