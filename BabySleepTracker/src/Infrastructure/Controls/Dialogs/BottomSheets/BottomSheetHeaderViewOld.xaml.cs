/*
 * Shows a bottom sheet's header text and lets phone users drag the sheet down to close it. Changes
 * to Text or DetailText both rebuild the label's formatted text. InitRootControl supplies the
 * container view that the pan handler moves and the popup it dismisses. Without a popup, dismissal
 * falls back to popping the popup navigation stack.
 */
using System;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Dialogs.BottomSheets
{
	public partial class BottomSheetHeaderViewOld
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string),
			typeof(BottomSheetHeaderViewOld), string.Empty,
			propertyChanged: OnTextChanged);

		public static readonly BindableProperty DetailTextProperty = BindableProperty.Create(nameof(DetailText), typeof(string),
			typeof(BottomSheetHeaderViewOld), string.Empty,
			propertyChanged: OnDetailChanged);

		private IPopup _popup;
		private View _popupRootView;
		/// <summary>
		/// Last downward offset seen while dragging, checked against half the container height when
		/// the gesture completes.
		/// </summary>
		private double _lastVerticalPosition;

		public void InitRootControl(View container, IPopup parent)
		{
			_popupRootView = container;
			_popup = parent;
		}

		public BottomSheetHeaderViewOld()
		{
			InitializeComponent();
		}

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((BottomSheetHeaderViewOld)bindable).UpdateText();
		}

		public string DetailText
		{
			get => (string)GetValue(DetailTextProperty);
			set => SetValue(DetailTextProperty, value);
		}

		private static void OnDetailChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((BottomSheetHeaderViewOld)bindable).UpdateText();
		}

		private void UpdateText()
		{
			// Rebuilt from scratch on every change to either property, so the label always matches
			// both current values.
			var formattedText = new FormattedString();

			if (!string.IsNullOrEmpty(Text))
				formattedText.Spans.Add(new Span()
					.Text(Text)
					.Font(DeviceHelper.OnPlatform(FontHelper.CaptionFontSize, 18.0), FontAttributes.Bold)
					.TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

			// The two line breaks leave a blank line between title and detail, and they are added
			// even when Text is empty.
			if (!string.IsNullOrEmpty(DetailText))
			{
				formattedText.Spans.Add(new LineBreak());
				formattedText.Spans.Add(new LineBreak());
				formattedText.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(DetailText, false));
			}

			lbl.FormattedText = formattedText;
		}

		private async void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
		{
			if (!DeviceHelper.IsPhone)
				return;

			switch (e.StatusType)
			{
				case GestureStatus.Running:
					// Only downward drags move the sheet.
					if (e.TotalY > 0)
					{
						await _popupRootView.TranslateTo(0, e.TotalY, 50);

						_lastVerticalPosition = e.TotalY;
					}
					break;
				case GestureStatus.Completed:
					// Example: with height 400, a last offset of 250 exceeds 200 and closes the
					// sheet, while 150 lets it animate back.
					if (_lastVerticalPosition > _popupRootView.Height / 2)
					{
						await _popupRootView.TranslateTo(0, _popupRootView.Height, 100);

						// Uses the popup's own dismiss command when one is set, and otherwise pops
						// the top popup only if the stack is non-empty.
						if (_popup != null)
							_popup.DismissCommand.Execute(null);
						else if (PopupNavigation.Instance.PopupStack.Any())
							await PopupNavigation.Instance.PopAsync(true);
					}
					else
					{
						await _popupRootView.TranslateTo(0, e.TotalY, 250);
					}
					break;
			}
		}
	}
}
