/*
 * Extends ToolbarWith2ButtonsBase with two more bindable ICommand properties for middle-left and
 * middle-right buttons; the class is abstract, so only derived toolbars can be created.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Toolbars
{
    public abstract class ToolbarWith4ButtonsBase : ToolbarWith2ButtonsBase
    {
        #region Properties

        /// <summary>
        /// Defaults to null and binds one-way, so a command flows from the binding source into the
        /// toolbar but is never pushed back.
        /// </summary>
        public static readonly BindableProperty MiddleLeftCommandProperty = BindableProperty.Create
        (
            nameof(MiddleLeftCommand),
            typeof(ICommand),
            typeof(ToolbarWith4ButtonsBase),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay
        );

        /// <summary>
        /// Reads and writes go through the bindable property store, so bindings and direct
        /// assignments share one value.
        /// </summary>
        public ICommand MiddleLeftCommand
        {
            get => (ICommand)GetValue(MiddleLeftCommandProperty);
            set => SetValue(MiddleLeftCommandProperty, value);
        }

        /// <summary>
        /// Registered like MiddleLeftCommandProperty but under its own name, so each button binds
        /// to a separate command.
        /// </summary>
        public static readonly BindableProperty MiddleRightCommandProperty = BindableProperty.Create
        (
            nameof(MiddleRightCommand),
            typeof(ICommand),
            typeof(ToolbarWith4ButtonsBase),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay
        );

        public ICommand MiddleRightCommand
        {
            get => (ICommand)GetValue(MiddleRightCommandProperty);
            set => SetValue(MiddleRightCommandProperty, value);
        }

        #endregion
    }
}
