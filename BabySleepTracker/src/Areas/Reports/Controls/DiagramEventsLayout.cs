/*
 * Draws events as full-width rectangles on a vertical 24-hour scale, with the y position
 * proportional to time of day. The layout is redrawn when Events changes and when its size
 * changes. Drawing is skipped while the size is not positive, so an early Events assignment is
 * drawn later by the size handler. Events with no end or a short duration are widened to a band of
 * about 14 minutes centred on the event. Events that cross midnight are clipped to the part that
 * falls on CurrentDate. Fill comes from the event's category and the stroke from the page colour,
 * each with light and dark theme variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls
{
	public sealed class DiagramEventsLayout : AbsoluteLayout
	{
		public static readonly BindableProperty EventsProperty = BindableProperty.Create(nameof(Events), typeof(IEnumerable<EventDto>),
			typeof(DiagramEventsLayout), null, BindingMode.TwoWay, null, OnEventsChanged);

		/// <summary>
		/// Compared against the event start date's Date to pick which half of a cross-midnight
		/// event to draw, so it needs a zero time component to match. Setting it does not trigger a
		/// redraw.
		/// </summary>
		public DateTime CurrentDate { private get; set; }

		public IEnumerable<EventDto> Events
		{
			get => (IEnumerable<EventDto>) GetValue(EventsProperty);
			set => SetValue(EventsProperty, value);
		}

		private readonly IEventCategoryRepository _eventCategoryRepository;

		public DiagramEventsLayout()
		{
			_eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

			SizeChanged += OnSizeChanged;
		}

		private void OnSizeChanged(object sender, EventArgs e)
		{
			DrawLayout();
		}

		private static void OnEventsChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var layout = (DiagramEventsLayout) bindable;
			layout.DrawLayout();
		}

		private void DrawLayout()
		{
			if (Width <= 0 || Height <= 0)
			{
				return;
			}

			Children.Clear();

			if (Events == null)
			{
				return;
			}

			// A day has 1440 minutes, so at a height of 720 each minute is 0.5 units tall.
			var oneMinuteHeight = Height / 1440d;

			foreach (var e in Events.OrderBy(x => x.StartDate).ToArray())
			{
				double y;
				double height;

				if (!e.EndDate.HasValue)
				{
					// Despite its name, height holds the bottom y coordinate; the rectangle's size
					// is worked out as height - y when the bounds are set.
					y = CalculateEventHeight(e.StartDate.TimeOfDay - TimeSpan.FromMinutes(7), oneMinuteHeight);
					height = CalculateEventHeight(e.StartDate.TimeOfDay + TimeSpan.FromMinutes(7), oneMinuteHeight);
				}
				else
				{
					// A start on CurrentDate is drawn from its start to the day end; otherwise
					// only the part from the day start to the event's end is drawn.
					if (e.StartDate.Date != e.EndDate.Value.Date)
					{
						if (e.StartDate.Date == CurrentDate)
						{
							y = CalculateEventHeight(e.StartDate.TimeOfDay, oneMinuteHeight);
							height = CalculateEventHeight(OtherConstant.DayEnd, oneMinuteHeight);
						}
						else
						{
							y = CalculateEventHeight(OtherConstant.DayStart, oneMinuteHeight);
							height = CalculateEventHeight(e.EndDate.Value.TimeOfDay, oneMinuteHeight);
						}
					}
					else
					{
						var duration = TimeSpanHelper.GetDuration(e.StartDate, e.EndDate);

						if (duration.TotalMinutes > 14)
						{
							y = CalculateEventHeight(e.StartDate.TimeOfDay, oneMinuteHeight);
							height = CalculateEventHeight(e.EndDate.Value.TimeOfDay, oneMinuteHeight);
						}
						else
						{
							// The band is padded on both sides. A 4-minute event gets offset 5 and
							// a 14-minute band; a 5-minute event gets (int)4.5 = 4 and a 13-minute
							// band.
							var offset = (int) ((14 - duration.TotalMinutes) / 2);

							y = CalculateEventHeight(e.StartDate.TimeOfDay - TimeSpan.FromMinutes(offset), oneMinuteHeight);
							height = CalculateEventHeight(e.EndDate.Value.TimeOfDay + TimeSpan.FromMinutes(offset), oneMinuteHeight);
						}
					}
				}

				var rectangle = new Xamarin.Forms.Shapes.Rectangle
				{
					InputTransparent = true,
					RadiusX = 1,
					RadiusY = 1,
					StrokeThickness = 0.7
				};

				// If the category is not found, the rectangle is left without a fill.
				var eventCategory = _eventCategoryRepository.Find(e.CategoryId);
				if (eventCategory != null)
				{
					var categoryColor = new SolidColorBrush();
					categoryColor.SetAppThemeColor(SolidColorBrush.ColorProperty, Color.FromHex(eventCategory.ColorLight), Color.FromHex(eventCategory.ColorDark));
					rectangle.Fill = categoryColor;
				}

				var color = new SolidColorBrush();
				color.SetAppThemeColor(SolidColorBrush.ColorProperty, Colors.PageLight, Colors.PageDark);
				rectangle.Stroke = color;

				var bounds = new Rectangle(0, y, Width, height - y);
				SetLayoutBounds(rectangle, bounds);
				Children.Add(rectangle);
			}
		}

		/// <summary>
		/// Converts a time of day into a y coordinate measured from the top.
		/// </summary>
		private static double CalculateEventHeight(TimeSpan timeSpan, double oneMinuteHeight)
		{
			return timeSpan.TotalMinutes * oneMinuteHeight;
		}
	}
}
