/*
 * Backs a popup that edits an event category's text and its light and dark colors, and returns the
 * edited values as a new EventCategoryDto. Init loads a category and keeps a baseline for change
 * detection. The color commands open a ColorPickerPopup seeded with the current hex and apply the
 * picked hex only when the picker is confirmed. Each property setter also raises a change notice
 * for IsModified.
 */
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Helpers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Core.Extensions;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Popups
{
    public sealed class EventCategoryEditorViewModel : PopupViewModelBase<EventCategoryDto>
    {
        /// <summary>
        /// Starts as an empty DTO so IsModified can read it before Init runs.
        /// </summary>
        private EventCategoryDto _originalCategory = new EventCategoryDto();

        private Color _lightColor = Color.Accent;
        private Color _darkColor;

        private string _text;
        
        
        /// <summary>
        /// Colors are written back as ToHex strings, the same form IsModified compares against the
        /// baseline.
        /// </summary>
        public override EventCategoryDto GetResult() => new EventCategoryDto
        {
            Text = Text,
            ColorString = LightColor.ToHex(),
            DarkColorString = DarkColor.ToHex()
        };

        public void Init(EventCategoryDto category)
        {
            // Stored before the setters below run, so the IsModified notices they raise already
            // compare against this category.
            _originalCategory = category.Clone();
            
            Text = category.Text;

            var colorString = category.ColorString;
            LightColor = Color.FromHex(colorString);
            
            var darkColorString = category.DarkColorString;
            DarkColor = Color.FromHex(darkColorString);
        }

        #region Commands

        public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectLightColor);
        public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);

        private async Task OnSelectLightColor()
        {
            var result = await PopupManager.ShowPopupAsync<string>(new ColorPickerPopup(LightColor.ToHex()));
            if (result.IsConfirmed)
            {
                var colorString = result.Result;
                LightColor = Color.FromHex(colorString);
            }
        }
        
        private async Task OnSelectDarkColor()
        {
            var result = await PopupManager.ShowPopupAsync<string>(new ColorPickerPopup(DarkColor.ToHex()));
            if (result.IsConfirmed)
            {
                var colorString = result.Result;
                DarkColor = Color.FromHex(colorString);
            }
        }

        #endregion
        
        
        #region Getters

        public string Text
        {
            get => _text;
            set
            {
                SetProperty(ref _text, value);
                
                // IsModified is computed and has no field of its own, so every setter notifies it
                // by hand.
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public Color LightColor
        {
            get => _lightColor;
            private set
            {
                SetProperty(ref _lightColor, value);
                
                OnPropertyChanged(nameof(IsModified));
            }
        }
        
        public Color DarkColor
        {
            get => _darkColor;
            private set
            {
                SetProperty(ref _darkColor, value);
                
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public override bool IsModified
        {
            get
            {
                // Empty or null text reports unmodified even when a color differs; for example,
                // clearing the text after changing LightColor gives false.
                if (string.IsNullOrEmpty(Text))
                    return false;

                if (!string.Equals(Text, _originalCategory.Text)
                    || LightColor.ToHex() != _originalCategory.ColorString
                    || DarkColor.ToHex() != _originalCategory.DarkColorString)
                    return true;

                return false;
            }
        }
        #endregion
    }
}
