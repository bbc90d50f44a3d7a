/*
 * Lays out a bindable list as grid rows built from a template, and places a button between each
 * pair of neighbouring rows that runs a command with the upper row's index. A change to Items,
 * ItemTemplate or ChangeOrderCommand rebuilds the whole grid from scratch, as does any
 * CollectionChanged event from an observable Items collection. The layout keeps a handle on the
 * collection it listens to so it can detach when Items is replaced.
 */
using BabySleepTracker.Areas.Settings.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
	public partial class ChangeOrderLayout : Grid
	{
		public IList Items
		{
			get { return (IList)GetValue(ItemsProperty); }
			set { SetValue(ItemsProperty, value); }
		}

		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		public ICommand ChangeOrderCommand
		{
			get { return (ICommand)GetValue(ChangeOrderCommandProperty); }
			set { SetValue(ChangeOrderCommandProperty, value); }
		}

		/// <summary>
		/// Collection whose CollectionChanged is currently handled; it is kept so the handler can
		/// be removed from the old collection once Items points elsewhere.
		/// </summary>
		private INotifyCollectionChanged subscribedItems;

		public ChangeOrderLayout()
		{
			InitializeComponent();
		}

		public static readonly BindableProperty ItemsProperty =
			BindableProperty.Create(
				nameof(Items), typeof(IList), typeof(ChangeOrderLayout), default(object), propertyChanged: null);

		public static readonly BindableProperty ItemTemplateProperty =
			BindableProperty.Create(
				nameof(ItemTemplate), typeof(DataTemplate), typeof(ChangeOrderLayout), default(object), propertyChanged: null);

		public static readonly BindableProperty ChangeOrderCommandProperty =
			BindableProperty.Create(
				nameof(ChangeOrderCommand), typeof(ICommand), typeof(ChangeOrderLayout), default(object), propertyChanged: null);

		protected override void OnPropertyChanged(string propertyName = null)
		{
			if (propertyName == nameof(Items))
			{
				if (subscribedItems != null)
				{
					// Detaches from the previous collection so that replacing Items does not leave
					// the old list triggering rebuilds.
					subscribedItems.CollectionChanged -= CollectionChanged;
				}

				subscribedItems = Items as INotifyCollectionChanged;

				if (Items is INotifyCollectionChanged notifyCollectionChanged)
				{
					// Removing before adding keeps at most one handler attached to this
					// collection.
					notifyCollectionChanged.CollectionChanged -= CollectionChanged;
					notifyCollectionChanged.CollectionChanged += CollectionChanged;
				}

				UpdateControl();
			}
			else if (propertyName == nameof(ChangeOrderCommand))
			{
				UpdateControl();
			}
			else if (propertyName == nameof(ItemTemplate))
			{
				UpdateControl();
			}

			base.OnPropertyChanged(propertyName);
		}

		private void UpdateControl()
		{
			// Clearing happens before the null checks, so a missing Items, command or template
			// leaves the grid empty.
			Children.Clear();
			RowDefinitions.Clear();

			if (Items == null)
			{
				return;
			}

			if (ChangeOrderCommand == null)
			{
				return;
			}

			if (ItemTemplate == null)
			{
				return;
			}

			// Each item gets an auto-height row in column 0.
			for (var i = 0; i < Items.Count; i++)
			{
				RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				// The template must produce a ContentView, or the cast throws
				// InvalidCastException.
				var item = (ContentView)ItemTemplate.CreateContent();
				item.BindingContext = Items[i];
				SetRow(item, i);
				Children.Add(item);

				// With three items, buttons are added at i = 0 and i = 1, with parameters 0 and 1;
				// the last row gets none.
				if (Items.Count > 1 && i < Items.Count - 1)
				{
					var control = new ChangeOrderButtonControl { VerticalOptions = LayoutOptions.Center };
					control.Inner.Command = ChangeOrderCommand;
					control.Inner.CommandParameter = i;
					SetColumn(control, 1);
					SetRow(control, i);
					// The button sits in column 1 across rows i and i+1, so with centered vertical
					// options it lands on the boundary between the two items it reorders.
					SetRowSpan(control, 2);
					Children.Add(control);
				}
			}
		}

		private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateControl();
		}
	}
}
