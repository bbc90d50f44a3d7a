/*
 * Lays out diagram segments as a vertical stack of star-sized Grid rows, so each row's height is
 * proportional to the minutes it covers. Setting Segments or Segments2 rebuilds the grid from
 * scratch. Segments scales by MaxSegmentMinutes, takes gaps from each segment's EmptyOffset and
 * pads the end up to MaxSegmentMinutes. Segments2 scales by hours, works out gaps from the
 * previous segment's end time of day, skips Undefined segments and pads to OtherConstant.DayEnd.
 * Both handlers clear the same rows and children, so whichever property was set last determines
 * what is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Const;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls
{
	public sealed class DiagramDataLayout : Grid
	{
		/// <summary>
		/// Minutes that the full height stands for in the Segments layout. It is read only when
		/// Segments changes, so set it before Segments is bound.
		/// </summary>
		public double MaxSegmentMinutes { get; set; } = 60;

		public DiagramDataLayout()
		{
			RowSpacing = 0;
		}

		#region Segments

		public static readonly BindableProperty SegmentsProperty = BindableProperty.Create(nameof(Segments), typeof(IEnumerable<DiagramDataSegment>),
			typeof(DiagramDataLayout), null, BindingMode.TwoWay, null, OnSegmentsChanged);

		public IEnumerable<DiagramDataSegment> Segments
		{
			get => (IEnumerable<DiagramDataSegment>) GetValue(SegmentsProperty);
			set => SetValue(SegmentsProperty, value);
		}

		private static void OnSegmentsChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var layout = (DiagramDataLayout) bindable;
			layout.Children.Clear();
			layout.RowDefinitions.Clear();

			if (newValue == null)
			{
				return;
			}

			// Rows are appended top to bottom, so segments are sorted by start time first.
			var segments = ((IEnumerable<DiagramDataSegment>) newValue).OrderBy(x => x.Start).ToArray();

			if (!segments.Any())
			{
				return;
			}

			var n = 0;
			var totalMinutes = 0d;

			foreach (var segment in segments)
			{
				if (segment.EmptyOffset.HasValue)
				{
					// For example, an EmptyOffset of 15 with MaxSegmentMinutes 60 gives a
					// 0.25-star gap row; negative offsets collapse to zero height.
					var emptyHeight = segment.EmptyOffset.Value / layout.MaxSegmentMinutes;
					if (emptyHeight < 0)
					{
						emptyHeight = 0;
					}

					layout.RowDefinitions.Add(new RowDefinition
					{
						Height = new GridLength(emptyHeight, GridUnitType.Star)
					});

					n += 1;
					totalMinutes += segment.EmptyOffset.Value;
				}

				var control = new DiagramSegmentControl
				{
					SegmentType = segment.Type,
					BindingContext = segment
				};

				// A 30-minute segment with MaxSegmentMinutes 60 gets a 0.5-star row.
				var height = segment.DurationInMinutes / layout.MaxSegmentMinutes;
				if (height < 0)
				{
					height = 0;
				}

				layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Star) });
				// n counts every row added so far, gap rows included, so the control lands in its
				// own row rather than a gap row.
				control.Row(n);

				layout.Children.Add(control);

				n += 1;
				totalMinutes += segment.DurationInMinutes;
			}

			// A trailing filler row keeps the proportions. For example, 15 + 30 = 45 of 60 minutes
			// adds a 0.25-star row instead of letting the star rows stretch to fill the height.
			if (totalMinutes < layout.MaxSegmentMinutes)
			{
				var lastOffset = (layout.MaxSegmentMinutes - totalMinutes) / layout.MaxSegmentMinutes;

				layout.RowDefinitions.Add(new RowDefinition
				{
					Height = new GridLength(lastOffset, GridUnitType.Star)
				});
			}
		}

		#endregion

		#region Segments2

		public static readonly BindableProperty Segments2Property = BindableProperty.Create(nameof(Segments2), typeof(IEnumerable<DiagramDataSegment>),
			typeof(DiagramDataLayout), null, BindingMode.TwoWay, null, OnSegments2Changed);

		public IEnumerable<DiagramDataSegment> Segments2
		{
			get => (IEnumerable<DiagramDataSegment>) GetValue(Segments2Property);
			set => SetValue(Segments2Property, value);
		}

		private static void OnSegments2Changed(BindableObject bindable, object oldValue, object newValue)
		{
			var layout = (DiagramDataLayout) bindable;
			layout.Children.Clear();
			layout.RowDefinitions.Clear();

			if (newValue == null)
			{
				return;
			}

			var segments = ((IEnumerable<DiagramDataSegment>) newValue).OrderBy(x => x.Start).ToArray();

			if (!segments.Any())
			{
				return;
			}

			var n = 0;
			// Starting at midnight makes the first gap measure from the beginning of the day.
			var prevEnd = TimeSpan.Zero;
			var totalMinutes = 0d;

			for (var i = 0; i < segments.Length; i++)
			{
				var segment = segments[i];

				// Undefined segments add no row and leave prevEnd unchanged, so the next gap is
				// measured from the last drawn segment.
				if (segment.Type == DiagramSegmentTypeEnum.Undefined)
				{
					continue;
				}

				if (segment.Start.TimeOfDay != prevEnd)
				{
					// Heights here are in hours. A segment starting at 08:30 after one ending at
					// 07:00 gets a 1.5-star gap row.
					var emptyHeight = ((segment.Start.TimeOfDay - prevEnd).TotalMinutes) / 60d;
					if (emptyHeight < 0)
					{
						emptyHeight = 0;
					}

					if (emptyHeight > 0)
					{
						layout.RowDefinitions.Add(new RowDefinition
						{
							Height = new GridLength(emptyHeight, GridUnitType.Star)
						});

						n += 1;
						totalMinutes += emptyHeight;
						prevEnd = segment.End.TimeOfDay;
					}
				}

				var control = new DiagramSegmentControl
				{
					SegmentType = segment.Type,
					BindingContext = segment,
					CornerRadius = (float) DeviceHelper.OnIdiom(2, 3)
				};

				control.BindingContext = segment;

				// A 45-minute segment becomes a 0.75-star row; a zero-length segment gets no row
				// and its control is not added.
				var height = segment.DurationInMinutes / 60d;
				if (height < 0)
				{
					height = 0;
				}

				if (height > 0)
				{
					layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Star) });

					totalMinutes += height;

					Grid.SetRow(control, n);
					layout.Children.Add(control);

					n += 1;
					prevEnd = segment.End.TimeOfDay;
				}

				// When no defined segment follows, a trailing row is added from this segment's end
				// to the day end, so the last segment is not stretched down to the bottom.
				if (segments.Skip(i + 1).All(x => x.Type == DiagramSegmentTypeEnum.Undefined))
				{
					if (segment.End.TimeOfDay != OtherConstant.DayEnd)
					{
						var lastOffset = (OtherConstant.DayEnd - segment.End.TimeOfDay).TotalMinutes / 60d;
						if (lastOffset < 0)
						{
							lastOffset = 0;
						}

						if (lastOffset > 0)
						{
							layout.RowDefinitions.Add(new RowDefinition
							{
								Height = new GridLength(lastOffset, GridUnitType.Star)
							});
						}
					}
				}
			}
		}

		#endregion
	}
}
