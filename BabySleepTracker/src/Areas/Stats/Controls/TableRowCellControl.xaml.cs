/*
 * Renders one statistics value as a colored, bordered cell and rebuilds itself whenever Value or
 * DaysCount changes, because OnPropertyChanged routes both to SetAppearance. SetAppearance clears
 * the old content, colors the frame by the value's norm status, and then picks a layout from the
 * value's runtime type and the number of days shown. Below 10 days, a time value is split into
 * hour and minute widgets and an int value gets a single widget. At 10 or more days, either type
 * becomes a compact rotated label. An absent or inactive value leaves the cell empty with neutral
 * colors.
 */
using System.Runtime.CompilerServices;

using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using BabySleepTracker.Resources;

using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace BabySleepTracker.Areas.Stats.Controls
{
    /// <summary>
    /// Ячейка таблицы статистики за неделю 
    /// </summary>
    public partial class TableRowCellControl : Frame
    {
        #region Constructors

        public TableRowCellControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Bindable properties
        
        /// <summary>
        /// There is no propertyChanged callback here; changes reach the overridden
        /// OnPropertyChanged under the name "Value". The default is null, which gives an empty
        /// neutral cell.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create("Value",
                typeof(IStatsValueBase),
                typeof(TableRowCellControl),
                defaultBindingMode: BindingMode.OneWay);

        
        /// <summary>
        /// Until this is bound, the int default of 0 selects the under-10-days layouts and a
        /// padding of 4.
        /// </summary>
        public static readonly BindableProperty DaysCountProperty =
            BindableProperty.Create("DaysCount",
                typeof(int),
                typeof(TableRowCellControl),
                defaultBindingMode: BindingMode.OneWay);

        #endregion

        #region Properties

        /// <summary>
        /// Значение
        /// </summary>
        public IStatsValueBase Value
        {
            get => (IStatsValueBase)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        
        /// <summary>
        /// Количество отображаемых дней
        /// </summary>
        public int DaysCount
        {
            get => (int)GetValue(DaysCountProperty);
            set => SetValue(DaysCountProperty, value);
        }
        
        #endregion

        #region Helpers

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Each property change triggers a full rebuild, so a cell bound to both properties is
            // built twice. Every rebuild starts from scratch, so the order in which the two
            // bindings arrive does not affect the final look.
            if (propertyName == nameof(DaysCount) || propertyName == nameof(Value))
            {
                SetAppearance();
            }
            
            base.OnPropertyChanged(propertyName);
        }

        void SetAppearance()
        {
            // The content is cleared first so that an unmatched value type or a zero duration
            // leaves the cell empty instead of still showing the previous value.
            Content = null;

            // A null value and an inactive value both fall to the else branch, which sets only the
            // neutral colors.
            if (Value?.IsActive == true)
            {
                SetContentBackground(Value.NormStatus);

                switch (Value)
                {
                    case TimeStatsValue timeValue:
                    {
                        if (DaysCount < 10)
                        {
                            // TotalHours is truncated, so whole days fold into the hour count: 1
                            // day 2 h 30 min gives hours = 26 and minutes = 30. Minutes is only
                            // the 0–59 component.
                            var hours = (int)timeValue.Value.TotalHours;
                            var minutes = timeValue.Value.Minutes;
                            
                            // For example, 2 h 15 min builds the two-row grid. 0 h 0 min matches
                            // none of the branches, so Content stays null while the status
                            // background is still shown.
                            if (hours > 0 && minutes > 0)
                            {
                                // show hours and minutes 
                                var grid = new Grid()
                                {
                                    RowSpacing = 0,
                                    HorizontalOptions = LayoutOptions.Center,
                                    VerticalOptions = LayoutOptions.Center,
                                    RowDefinitions =
                                    {
                                        new RowDefinition {Height = GridLength.Auto},
                                        new RowDefinition {Height = GridLength.Auto}
                                    },
                                };

                                var hoursStack = GetHours(hours, Value.NormStatus);
                                hoursStack.Row(0);
                                grid.Children.Add(hoursStack);
                    
                                var minutesStack = GetMinutes(minutes, Value.NormStatus);
                                minutesStack.Row(1);
                                grid.Children.Add(minutesStack);

                                Content = grid;
                            }
                            else if (hours > 0)
                            {
                                // show hours only
                                var hoursWidget = GetHours(hours, Value.NormStatus);
                                hoursWidget.HorizontalOptions = LayoutOptions.Center;
                                hoursWidget.VerticalOptions = LayoutOptions.Center;
                                Content = hoursWidget;
                            }
                            else if (minutes > 0)
                            {
                                // show only minutes
                                var minutesWidget = GetMinutes(minutes, Value.NormStatus);
                                minutesWidget.HorizontalOptions = LayoutOptions.Center;
                                minutesWidget.VerticalOptions = LayoutOptions.Center;
                                Content = minutesWidget;
                            }
                        }
                        else
                        {
                            // At 10 or more days there is no room for the split widgets, so the
                            // value is shown as a rotated label instead.
                            Content = GetSimpleView(timeValue);
                        }
                    }
                        break;
                    case IntStatsValue intValue:
                        if (DaysCount < 10)
                        {
                            // The widget's flag is true for any status other than the enum's
                            // default. The empty Text leaves only the formatted number visible.
                            Content = new HoursAndMinutesWidget(Value.NormStatus != default(NormStatusEnum))
                            {
                                Value = intValue.GetString(),
                                Text = string.Empty,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                            };
                        }
                        else
                        {
                            Content = GetSimpleView(intValue);
                        }
                        break;
                    default:
                        break;
                }

                // With DaysCount 8 or 9 the padding is 2, with 10 or more it is 0, and with 7 or
                // fewer, including 0, it is 4.
                Padding = DaysCount switch
                {
                    > 7 and < 10 => new Thickness(2),
                    >= 10 => new Thickness(0),
                    _ => new Thickness(4),
                };
            }
            else
            {
                // Only the colors are reset here. Padding keeps whatever value an earlier active
                // value set.
                this.SetAppThemeColor(BackgroundColorProperty, Colors.InputLight, Colors.InputDark);
                this.SetAppThemeColor(Frame.BorderColorProperty, Color.Transparent, Color.Transparent);
            }
        }
        
        /// <summary>
        /// The hour word form comes from StringHelper and agrees with the number. The grid case
        /// relies on the grid's own centering, while the single-widget case centers the returned
        /// view itself.
        /// </summary>
        private static View GetHours(int hours, NormStatusEnum status) =>
            new HoursAndMinutesWidget(status != default(NormStatusEnum))
            {
                Value = hours.ToString(),
                Text = StringHelper.GetHoursDurationNominative(hours),
            };
        
        /// <summary>
        /// This mirrors GetHours, taking the minute word form from StringHelper.
        /// </summary>
        private static View GetMinutes(int minutes, NormStatusEnum status) =>
            new HoursAndMinutesWidget(status != default(NormStatusEnum))
            {
                Value = minutes.ToString(),
                Text = StringHelper.GetMinutesDurationNominative(minutes),
            };

        /// <summary>
        /// Фон и рамка ячейки по статусу
        /// </summary>
        /// <param name="status">Статус</param>
        private void SetContentBackground(NormStatusEnum status)
        {
            // Each status maps to a pair of colors, one for the light theme and one for the dark
            // theme. Any status not listed, including the default, gets the neutral input colors
            // that inactive cells also use.
            var (colorLight, colorDark) = status switch
            {
                NormStatusEnum.Less => (Colors.TagBadBackgroundLight, Colors.DiagramBadBarDark),
                NormStatusEnum.Equal => (Colors.TagGoodBackgroundLight, Colors.DiagramGoodBarDark),
                NormStatusEnum.Great => (Colors.TagNormalBackgroundLight, Colors.DiagramNormalBarDark),
                _ => (Colors.InputLight, Colors.InputDark)
            };

            this.SetAppThemeColor(BackgroundColorProperty, colorLight, colorDark);

            // border
            var (borderLight, borderColorDark) = GetBorderColor(status);

            // Statuses that are not listed get a transparent border, so only Less, Equal and Great
            // cells show an outline.
            this.SetAppThemeColor(Frame.BorderColorProperty, borderLight, borderColorDark);
        }
        
        private static (Color borderLight, Color borderColorDark) GetBorderColor(NormStatusEnum status) =>
            status switch
            {
                NormStatusEnum.Less => (Colors.DiagramBadBar, Colors.DiagramBadBarDark),
                NormStatusEnum.Equal => (Colors.DiagramGoodBar, Colors.DiagramGoodBarDark),
                NormStatusEnum.Great => (Colors.DiagramNormalBar, Colors.DiagramNormalBarDark),
                _ => (Color.Transparent, Color.Transparent)
            };
        
        /// <summary>
        /// The height of 128, the padding of -40 and the -90 rotation below are set together for
        /// this layout, so changing one of them can change how the rotated text fits in the cell.
        /// </summary>
        private static View GetSimpleView(IStatsValueBase statsValue)
        {
            var contentView = new ContentView()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 128,
                Padding = new Thickness(-40),
            };
            
            // add values with rotated label
            var valueLabel = new StatsValueLabel
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Value = statsValue,
                FontSize = XamarinForms.Core.Helpers.FontHelper.SecondaryTextFontSize,
            };
            // The theme text color is applied before the label is attached to the content view.
            valueLabel.PrimaryTextColor();

            contentView.Content = valueLabel;
            // A rotation of -90 turns the label counterclockwise, so the text reads from bottom to
            // top along the cell's height.
            valueLabel.Rotation = -90;
            
            return contentView;
        }
        
        #endregion
    }
}
