/*
 * Extends the two-button toolbar base with commands for a middle-left and a middle-right button.
 * This gives four bindable button commands in all, along with the inherited right-button
 * visibility.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public abstract class ToolbarWith4ButtonsBase : ToolbarWith2ButtonsBase
    {
        #region Constructors
        /// <summary>
        /// Empty, because the column spacing and the left and right commands come from the base
        /// constructor, which runs first.
        /// </summary>
        protected ToolbarWith4ButtonsBase()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Follows the same pattern as the base commands: two-way binding and a null default until
        /// a command is bound.
        /// </summary>
        public static readonly BindableProperty MiddleLeftCommandProperty =
            BindableProperty.Create("MiddleLeftCommand"
                , typeof(ICommand)
                , typeof(ToolbarWith4ButtonsBase)
                , default(ICommand)
                , BindingMode.TwoWay
            );

        public ICommand MiddleLeftCommand
        {
            get => (ICommand) GetValue(MiddleLeftCommandProperty);
            set => SetValue(MiddleLeftCommandProperty, value);
        }

        public static readonly BindableProperty MiddleRightCommandProperty =
            BindableProperty.Create("MiddleRightCommand"
                , typeof(ICommand)
                , typeof(ToolbarWith4ButtonsBase)
                , default(ICommand)
                , BindingMode.TwoWay
            );

        public ICommand MiddleRightCommand
        {
            get => (ICommand) GetValue(MiddleRightCommandProperty);
            set => SetValue(MiddleRightCommandProperty, value);
        }
        #endregion

    }
}
