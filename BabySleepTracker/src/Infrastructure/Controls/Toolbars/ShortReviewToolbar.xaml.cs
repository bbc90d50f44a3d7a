/*
 * Backs a toolbar whose two date pickers bind two-way to StartDate and EndDate and forward their
 * accept commands, while the arrow buttons use the base class's left and right commands. Date
 * changes arrive through OnPropertyChanged, which copies each date into its picker's label and
 * stops the start picker from going past the end date.
 */
using System;
using System.Windows.Input;

using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShortReviewToolbar : ToolbarWith2ButtonsBase
	{
		public ShortReviewToolbar()
		{
			// Creates lblStart, lblEnd and pickerStart from the markup, and OnPropertyChanged
			// writes to all three.
			InitializeComponent();
		}

		/// <summary>
		/// Command to accept StartDate.
		/// </summary>
		public static readonly BindableProperty AcceptStartDateCommandProperty =
			BindableProperty.Create(nameof(AcceptStartDateCommand), typeof(ICommand), typeof(ShortReviewToolbar));

		public ICommand AcceptStartDateCommand
		{
			get => (ICommand)GetValue(AcceptStartDateCommandProperty);
			set => SetValue(AcceptStartDateCommandProperty, value);
		}

		/// <summary>
		/// Command to accept EndDate.
		/// </summary>
		public static readonly BindableProperty AcceptEndDateCommandProperty =
			BindableProperty.Create(nameof(AcceptEndDateCommand), typeof(ICommand), typeof(ShortReviewToolbar));

		public ICommand AcceptEndDateCommand
		{
			get => (ICommand)GetValue(AcceptEndDateCommandProperty);
			set => SetValue(AcceptEndDateCommandProperty, value);
		}

		/// <summary>
		/// DateTime property.
		/// </summary>
		public static readonly BindableProperty StartDateProperty =
			BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(ShortReviewToolbar));

		public DateTime StartDate
		{
			get => (DateTime)GetValue(StartDateProperty);
			set => SetValue(StartDateProperty, value);
		}

		/// <summary>
		/// DateTime property.
		/// </summary>
		public static readonly BindableProperty EndDateProperty =
			BindableProperty.Create(nameof(EndDate), typeof(DateTime), typeof(ShortReviewToolbar));

		public DateTime EndDate
		{
			get => (DateTime)GetValue(EndDateProperty);
			set => SetValue(EndDateProperty, value);
		}

		public static readonly BindableProperty MaxIntervalProperty =
			BindableProperty.Create(nameof(MaxInterval), typeof(int?), typeof(ShortReviewToolbar), defaultValue: 7);

		public int? MaxInterval
		{
			get => (int?)GetValue(MaxIntervalProperty);
			set => SetValue(MaxIntervalProperty, value);
		}

		/// <summary>
		/// Runs for every property change on the control, but only the two date names update the
		/// labels and picker. The base call always runs afterwards, so other listeners are still
		/// notified.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName = null)
		{
			if (propertyName == nameof(StartDate))
			{
				lblStart.Date = StartDate;
			}
			else if (propertyName == nameof(EndDate))
			{
				lblEnd.Date = EndDate;
				// Caps the start picker at the end date. For example, an EndDate on the 5th makes
				// the 6th unselectable as a start.
				pickerStart.MaximumDate = EndDate;
			}

			base.OnPropertyChanged(propertyName);
		}
	}
}
