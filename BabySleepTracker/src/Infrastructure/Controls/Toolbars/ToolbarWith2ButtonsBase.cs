/*
 * Abstract grid base for toolbars with a left and a right button. It exposes their commands and
 * the right button's visibility as bindable properties, so a page can bind them to a view model.
 * It creates no buttons itself and only sets column spacing, which depends on the device idiom
 * through DeviceHelper.OnIdiom.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public abstract class ToolbarWith2ButtonsBase : Grid
    {
        #region Constructors
        protected ToolbarWith2ButtonsBase()
        {
            ColumnSpacing = DeviceHelper.OnIdiom(4, 16);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Declared two-way with a null default, so a toolbar with no bound command has a null
        /// LeftCommand.
        /// </summary>
        public static readonly BindableProperty LeftCommandProperty =
            BindableProperty.Create("LeftCommand"
                , typeof(ICommand)
                , typeof(ToolbarWith2ButtonsBase)
                , default(ICommand)
                , BindingMode.TwoWay
            );

        public ICommand LeftCommand
        {
            get => (ICommand) GetValue(LeftCommandProperty);
            set => SetValue(LeftCommandProperty, value);
        }

        public static readonly BindableProperty RightCommandProperty =
            BindableProperty.Create("RightCommand"
                , typeof(ICommand)
                , typeof(ToolbarWith2ButtonsBase)
                , default(ICommand)
                , BindingMode.TwoWay
            );

        public ICommand RightCommand
        {
            get => (ICommand) GetValue(RightCommandProperty);
            set => SetValue(RightCommandProperty, value);
        }

        /// <summary>
        /// Only the right button's visibility is exposed; the left button has no matching property
        /// here.
        /// </summary>
        public static readonly BindableProperty IsRightButtonVisibleProperty =
            BindableProperty.Create("IsRightButtonVisible"
                , typeof(bool)
                , typeof(ToolbarWith2ButtonsBase)
                , null
                , BindingMode.TwoWay
            );

        public bool IsRightButtonVisible
        {
            get => (bool) GetValue(IsRightButtonVisibleProperty);
            set => SetValue(IsRightButtonVisibleProperty, value);
        }
        #endregion

    }
}
