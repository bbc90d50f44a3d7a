/*
 * Builds the event editor's controls in code and attaches them to the grdRoot grid declared in
 * XAML, then binds the existing btnAction control to the view model. BuildForm reads grdRoot and
 * btnAction, so InitializeComponent must run first or both fields are still null. Data moves both
 * ways through bindings: the pickers, the switch and the entry write back to view model
 * properties, while tap gestures and buttons call its commands. The end time switch and the end
 * time picker share one nullable property, and converters fill in the view model's defaults while
 * it is null.
 */
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Events.EventEditor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditorPage : PageWithBanner
    {
        /// <summary>
        /// Builds the whole editor in code on top of the XAML root. It has four framed sections
        /// (times, end time, type and comment) inside a scroll view. Every control binds by name to
        /// an EventEditorViewModel, so the page only works once its BindingContext is one.
        /// </summary>
        private void BuildForm()
        {
            // The outer grid has three rows: a fixed 55 for the top, a star row that takes all
            // remaining height, and an auto row sized to its content. Only row 1 is filled here,
            // with the scrollable form. A long form scrolls inside that row instead of pushing the
            // auto row off screen.
            grdRoot.Children.Add(new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = 55 },
                    new RowDefinition { Height = new GridLength(100, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                },
                Children =
                {
                    new ScrollView
                    {
                        // A ScrollView holds a single child, so this vertical stack wraps
                        // everything that scrolls. The LeftRightPadding binding sits on the inner
                        // stack rather than on the ScrollView, so the scrollable area keeps the
                        // full width of row 1 while only its content is inset.
                        Content = new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            Children =
                            {
                                new StackLayout
                                {
                                    // The LeftRightPadding binding on this stack insets all four
                                    // frames together. btnAction binds its margin to the same
                                    // value, so the save button lines up with them.
                                    Children =
                                    {
                                        //Label title
                                        new Label
                                        {
                                            // The page title label has no margin of its own. The
                                            // gap below it comes from the first frame's top margin
                                            // of 10, and every frame after it uses the same 10, so
                                            // with four frames there are four equal 10 gaps down
                                            // the page.
                                            Style = EventEditorPageStyles.LargeLabelStyle
                                        }.Bind(Label.TextProperty, nameof(EventEditorViewModel.PageTitle)),
                                        //frame times
                                        new Frame
                                        {
                                            Margin = new Thickness(0,10,0,0),
                                            Padding = new Thickness(0,0,0,17.5),
                                            ControlTemplate = EventEditorPageStyles.FrameControlTemplate,
                                            Content = new StackLayout
                                            {
                                                Orientation = StackOrientation.Vertical,
                                                HorizontalOptions = LayoutOptions.Fill,
                                                Children =
                                                {
                                                    //title
                                                    new Label
                                                    {
                                                        // This is a static section title, not bound. Only
                                                        // the page title above changes with the view model.
                                                        Style = EventEditorPageStyles.NormalLabelStyle,
                                                        Margin = new Thickness(0,0,0,20),
                                                        Text = Strings.StartAndEndEditorTitle
                                                    },
                                                    //grid with data
                                                    new Grid
                                                    {
                                                        Margin = new Thickness(0,0,17.5,0),

                                                        ColumnDefinitions = new ColumnDefinitionCollection
                                                        {
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                                                        },
                                                        RowDefinitions = new RowDefinitionCollection
                                                        {
                                                            new RowDefinition{Height = 30},
                                                            new RowDefinition{Height = 30},
                                                            new RowDefinition{Height = 30}
                                                        },
                                                        Children =
                                                        {
                                                            new Label
                                                            {
                                                                // All three rows are a fixed 30 high. The 15 bottom
                                                                // margin lifts the label within that height.
                                                                Style = EventEditorPageStyles.SmallLabelStyle,
                                                                Margin = new Thickness(0,0,0,15),
                                                                HorizontalOptions = LayoutOptions.Start,
                                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                                Text = Strings.StartTimeTitle
                                                            }.Row(0).Column(0),
                                                            new StackLayout
                                                            {
                                                                Style = EventEditorPageStyles.FrameStackLayout,
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new TimePicker
                                                                    {
                                                                        // Invoke with SetBinding is equivalent to .Bind
                                                                        // here. It is a two-way binding, so changing the
                                                                        // picker writes StartTime back to the view model.
                                                                        Style = EventEditorPageStyles.SmallEditStyle,
                                                                        WidthRequest = 100,
                                                                    }.Invoke(timePicker => timePicker.SetBinding(TimePicker.TimeProperty, nameof(EventEditorViewModel.StartTime), BindingMode.TwoWay))
                                                                }
                                                            }.Row(0).Column(1),
                                                            new Label
                                                            {
                                                                Style = EventEditorPageStyles.SmallLabelStyle,
                                                                Margin = new Thickness(0,0,0,15),
                                                                HorizontalOptions = LayoutOptions.Start,
                                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                                Text = Strings.StartDateEditorTitle
                                                            }.Row(1).Column(0),
                                                            new StackLayout
                                                            {
                                                                Style = EventEditorPageStyles.FrameStackLayout,
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new DatePicker
                                                                    {
                                                                        // The date range comes from the view model.
                                                                        // MinimumDate and MaximumStartDate bound the start
                                                                        // date, and a date outside them cannot be picked.
                                                                        Format = Constants.DateFormat,
                                                                        Style = EventEditorPageStyles.SmallEditStyle,
                                                                        WidthRequest = 100,
                                                                    }
                                                                        .Bind(DatePicker.DateProperty, nameof(EventEditorViewModel.StartDate), BindingMode.TwoWay)
                                                                        .Bind(DatePicker.MinimumDateProperty, nameof(EventEditorViewModel.MinimumDate))
                                                                        .Bind(DatePicker.MaximumDateProperty, nameof(EventEditorViewModel.MaximumStartDate))
                                                                }
                                                            }.Row(1).Column(1),
                                                            //timezone StackLayout
                                                            new StackLayout
                                                            {
                                                                Children =
                                                                {
                                                                    new Label
                                                                    {
                                                                        // The offset buttons show StartOffset and EndOffset
                                                                        // through "{0}", so whatever the offset's ToString
                                                                        // gives appears as the button text. Each row is
                                                                        // shown only while WithTimeZones is true.
                                                                        Style = EventEditorPageStyles.SmallLabelStyle,
                                                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                                                        HorizontalOptions = LayoutOptions.Start,
                                                                        Text = Strings.StartTimeTitle
                                                                    },
                                                                    new Button()
                                                                        .StartOffsetButtonStyle()
                                                                        .Bind(Button.CommandProperty, nameof(EventEditorViewModel.ShowStartOffsetPopupCommand))
                                                                        .Bind(Button.TextProperty, nameof(EventEditorViewModel.StartOffset), stringFormat: "{0}")
                                                                }
                                                            }.Row(2).Column(0)
                                                                .ColumnSpan(2)
                                                                .Bind(VisualElement.IsVisibleProperty, nameof(EventEditorViewModel.WithTimeZones))
                                                        }
                                                    }
                                                }
                                            }
                                        },
                                        //end time frame
                                        new Frame
                                        {
                                            Margin = new Thickness(0,10,0,0),
                                            Padding = new Thickness(0,0,0,17.5),
                                            ControlTemplate = EventEditorPageStyles.FrameControlTemplate,
                                            Content = new StackLayout
                                            {
                                                Orientation = StackOrientation.Vertical,
                                                HorizontalOptions = LayoutOptions.Fill,
                                                Children =
                                                {
                                                    //title
                                                    new Label
                                                    {
                                                        // The small cancel image below runs
                                                        // ResetEndTimeCommand. CommandParameter "." passes
                                                        // the current binding context, which is the view
                                                        // model itself.
                                                        Style = EventEditorPageStyles.SmallLabelStyle,
                                                        HorizontalOptions = LayoutOptions.Start,
                                                        Text = Strings.EndTimeTitle
                                                    },
                                                    new Image
                                                    {
                                                        WidthRequest = 24,
                                                        HeightRequest = 24,
                                                        HorizontalOptions = LayoutOptions.End,
                                                        Source = DrawableResource.FromFile(Resource.Image.CancelDrawable)
                                                    }.Invoke(image => image.GestureRecognizers.Add(new TapGestureRecognizer()
                                                        .Bind(TapGestureRecognizer.CommandProperty, nameof(EventEditorViewModel.ResetEndTimeCommand))
                                                        .Bind(TapGestureRecognizer.CommandParameterProperty, "."))),
                                                    //grid
                                                    new Grid
                                                    {
                                                        Margin = new Thickness(0,27,14,0),
                                                        ColumnDefinitions = new ColumnDefinitionCollection
                                                        {
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                                                        },
                                                        RowDefinitions = new RowDefinitionCollection
                                                        {
                                                            new RowDefinition{Height = 30},
                                                            new RowDefinition{Height = 30},
                                                            new RowDefinition{Height = 30}
                                                        },
                                                        Children =
                                                        {
                                                            new Label
                                                            {
                                                                // This label sits in row 0 beside the on/off switch.
                                                                Style = EventEditorPageStyles.SmallLabelStyle,
                                                                Margin = new Thickness(0, 0, 0, 15),
                                                                HorizontalOptions = LayoutOptions.Start,
                                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                                Text = Strings.EndTimeTitle
                                                            }.Row(0).Column(0),
                                                            new StackLayout
                                                            {
                                                                Style = EventEditorPageStyles.FrameStackLayout,
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new TimePicker
                                                                    {
                                                                        // This picker and the Switch below share EndTime.
                                                                        // The Switch reads "on" whenever EndTime is
                                                                        // non-null. Toggling it on writes DefaultEndTime,
                                                                        // and toggling it off writes null. If the binding
                                                                        // context is not an EventEditorViewModel, toggling
                                                                        // on writes null, so the Switch snaps back to off.
                                                                        // This StackLayout sets no Row or Column, so it sits
                                                                        // in row 0, column 0.
                                                                        Style = EventEditorPageStyles.SmallEditStyle,
                                                                        WidthRequest = 100,
                                                                    }
                                                                        .Bind(TimePicker.TimeProperty, nameof(EventEditorViewModel.EndTime), BindingMode.TwoWay,
                                                                            convert: (TimeSpan? endTime) => endTime ?? (BindingContext as EventEditorViewModel)?.DefaultEndTime ?? TimeSpan.Zero,
                                                                            convertBack: (TimeSpan time) => (TimeSpan?)time)
                                                                }
                                                            },
                                                            new StackLayout
                                                            {
                                                                Style = EventEditorPageStyles.FrameStackLayout,
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new Switch()
                                                                        .Bind(Switch.IsToggledProperty, nameof(EventEditorViewModel.EndTime), BindingMode.TwoWay,
                                                                            convert: (TimeSpan? value) => value != null,
                                                                            convertBack: (bool value) => value
                                                                                ? (BindingContext as EventEditorViewModel)?.DefaultEndTime
                                                                                : null)
                                                                }
                                                            }.Row(0).Column(1),
                                                            //end time column 1
                                                            new Label
                                                            {
                                                                IsVisible = false,
                                                                Style = EventEditorPageStyles.SmallLabelStyle,
                                                                Margin = new Thickness(0,0,0,15),
                                                                HorizontalOptions = LayoutOptions.Start,
                                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                                Text = Strings.EndDateEditorTitle
                                                            }.Row(1).Column(0).Bind(VisualElement.IsVisibleProperty, nameof(EventEditorViewModel.EndTime), convert: (TimeSpan? value) => value != null),
                                                            new StackLayout
                                                            {
                                                                Style = EventEditorPageStyles.FrameStackLayout,
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new DatePicker
                                                                        {
                                                                            // Starts hidden so no date flashes before the
                                                                            // binding applies. The IsVisible binding below then
                                                                            // shows it only while EndDate is non-null. The label
                                                                            // in the same row follows EndTime instead. If only
                                                                            // one of the two is null, the label and the picker
                                                                            // are out of step. No MinimumDate is bound here, so
                                                                            // only the upper bound is enforced.
                                                                            IsVisible = false,
                                                                            Format = Constants.DateFormat,
                                                                            Style = EventEditorPageStyles.SmallEditStyle,
                                                                            WidthRequest = 100
                                                                        }
                                                                        .Bind(DatePicker.DateProperty, nameof(EventEditorViewModel.EndDate), BindingMode.TwoWay,
                                                                            convert: (DateTime? endDate) => endDate ?? (BindingContext as EventEditorViewModel)?.DefaultEndDate ?? DateTime.Today,
                                                                            convertBack: (DateTime date) => (DateTime?)date)
                                                                        .Bind(DatePicker.MaximumDateProperty, nameof(EventEditorViewModel.MaximumEndDate))
                                                                        .Bind(VisualElement.IsVisibleProperty, nameof(EventEditorViewModel.EndDate), convert: (DateTime? endDate) => endDate != null)
                                                                }
                                                            }.Row(1).Column(1),
                                                            //timezone StackLayout
                                                            new StackLayout
                                                            {
                                                                Children =
                                                                {
                                                                    new StackLayout
                                                                    {
                                                                        // This is a transparent stack with a bare button. It
                                                                        // takes up layout space without being seen, so the
                                                                        // end offset button lands in the same place as the
                                                                        // start offset button, which follows a label in the
                                                                        // start section.
                                                                        Opacity = 0,
                                                                        Children =
                                                                        {
                                                                            new Button()
                                                                        }
                                                                    },
                                                                    new Button()
                                                                        .EndOffsetButtonStyle()
                                                                        .Bind(Button.CommandProperty, nameof(EventEditorViewModel.ShowEndOffsetPopupCommand))
                                                                        .Bind(Button.TextProperty, nameof(EventEditorViewModel.EndOffset), stringFormat: "{0}")
                                                                }
                                                            }.Row(2).Column(0)
                                                                .ColumnSpan(2)
                                                                .Bind(VisualElement.IsVisibleProperty, nameof(EventEditorViewModel.WithTimeZones))
                                                        }
                                                    },
                                                    new Button()
                                                        .SetNowStyle()
                                                        .Bind(Button.CommandProperty, nameof(EventEditorViewModel.SetEndTimeToNowCommand))
                                                }
                                            }
                                        },
                                        //type frame
                                        new Frame()
                                        {
                                            Margin = new Thickness(0,10,0,0),
                                            ControlTemplate = EventEditorPageStyles.FrameControlTemplate,
                                            HeightRequest = 80,
                                            Padding = new Thickness(0),
                                            Content = new StackLayout
                                            {
                                                Orientation = StackOrientation.Vertical,
                                                HorizontalOptions = LayoutOptions.Fill,
                                                VerticalOptions = LayoutOptions.Fill,
                                                Children =
                                                {
                                                    //title and type
                                                    new Grid
                                                    {
                                                        // Two equal star rows split the frame's fixed 80
                                                        // height. The title goes in the top row and the
                                                        // category text in the bottom row. The tap area
                                                        // spans both rows in the right column.
                                                        ColumnDefinitions = new ColumnDefinitionCollection
                                                        {
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                                                            new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)}
                                                        },
                                                        RowDefinitions =
                                                        {
                                                            new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
                                                            new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
                                                        },
                                                        Children =
                                                        {
                                                            new StackLayout
                                                            {
                                                                // The 17.5 left inset matches the padding used by
                                                                // the other frames, so the type title lines up with
                                                                // their content.
                                                                Margin = new Thickness(17.5,0,0,0),
                                                                HorizontalOptions = LayoutOptions.Start,
                                                                VerticalOptions = LayoutOptions.Center,
                                                                Children =
                                                                {
                                                                    new Label
                                                                    {
                                                                        // The type frame sets Padding to 0, unlike the times
                                                                        // frames, which use a bottom padding of 17.5. The
                                                                        // grid's two star rows split whatever height the
                                                                        // frame's template gives them, which is 40 each if
                                                                        // the grid gets the full 80. Centering in the top
                                                                        // row places this title near the middle of that
                                                                        // upper half.
                                                                        Style = EventEditorPageStyles.SmallLabelStyle,
                                                                        Text = Strings.TypeEditorTitle
                                                                    }
                                                                }
                                                            }.Column(0).Row(0),
                                                            new StackLayout
                                                            {
                                                                Children =
                                                                {
                                                                    new Label
                                                                    {
                                                                        // Shows SelectedEventCategoryText at a large fixed
                                                                        // size rather than through a shared style. Its
                                                                        // content comes entirely from the view model.
                                                                        FontSize = 46,
                                                                        Margin = new Thickness(17.5,0,0,0),
                                                                        HorizontalOptions = LayoutOptions.Start,
                                                                        VerticalOptions = LayoutOptions.Start
                                                                    }.Bind(Label.TextProperty, nameof(EventEditorViewModel.SelectedEventCategoryText))
                                                                }
                                                            }.Column(0).Row(1),
                                                            //type taparea
                                                            new StackLayout
                                                            {
                                                                WidthRequest = 64,
                                                                HeightRequest = 64,
                                                                Margin = new Thickness(0,0,21,0),
                                                                HorizontalOptions = LayoutOptions.End,
                                                                Children =
                                                                {
                                                                    new Image
                                                                    {
                                                                        // HorizontalOptions Center places the 25 wide
                                                                        // chevron in the middle of the 64 wide stack,
                                                                        // leaving (64 - 25) / 2 = 19.5 on each side. The
                                                                        // stack's right margin of 21 then pushes the whole
                                                                        // tap area away from the frame's right edge.
                                                                        WidthRequest = 25,
                                                                        HeightRequest = 25,
                                                                        HorizontalOptions = LayoutOptions.Center,
                                                                        VerticalOptions = LayoutOptions.Center,
                                                                        Source = DrawableResource.FromFile(Resource.Image.ChevronRightDrawable)
                                                                    }
                                                                }
                                                            }.Invoke(w =>
                                                            {
                                                                // The tap sits on the 64 by 64 stack, not on the 25
                                                                // by 25 chevron, so the touch target is larger than
                                                                // the icon. The command gets no parameter.
                                                                w.GestureRecognizers.Add(new TapGestureRecognizer()
                                                                    .Bind(TapGestureRecognizer.CommandProperty, nameof(EventEditorViewModel.SelectEventTypeCommand)));
                                                            }).Row(0).Column(1).RowSpan(2)
                                                        }
                                                    }
                                                }
                                            }
                                        },
                                        //comment frame
                                        new Frame
                                        {
                                            Margin = new Thickness(0,10,0,0),
                                            Padding = new Thickness(17.5),
                                            ControlTemplate = EventEditorPageStyles.FrameControlTemplate,
                                            Content = new StackLayout
                                            {
                                                Orientation = StackOrientation.Vertical,
                                                Children =
                                                {
                                                    new Label
                                                    {
                                                        // The Entry fills the star column, and the cancel
                                                        // icon takes only its own width in the auto column.
                                                        Style = EventEditorPageStyles.SmallLabelStyle,
                                                        Text = Strings.CommentEditorTitle
                                                    },
                                                    new Grid
                                                    {
                                                        Margin = new Thickness(0, 11, 0, 0),
                                                        ColumnDefinitions = new ColumnDefinitionCollection()
                                                        {
                                                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                                            new ColumnDefinition { Width = GridLength.Auto },
                                                        },
                                                        Children =
                                                        {
                                                            new Entry
                                                            {
                                                                // Two-way, so typing updates Comment as the text
                                                                // changes. The cancel image beside it runs
                                                                // ResetCommentCommand with the binding context as
                                                                // its parameter.
                                                                BackgroundColor = Color.White,
                                                                FontSize = 14,
                                                                HorizontalOptions = LayoutOptions.Fill,
                                                                Placeholder = Strings.CommentPlaceholder,
                                                                VerticalOptions = LayoutOptions.Center,
                                                                TextColor = Constants.TextColor
                                                            }.Bind(Entry.TextProperty, nameof(EventEditorViewModel.Comment), mode: BindingMode.TwoWay),
                                                            new Image
                                                            {
                                                                WidthRequest = 24,
                                                                HeightRequest = 24,
                                                                HorizontalOptions = LayoutOptions.Center,
                                                                VerticalOptions = LayoutOptions.End,
                                                                Source = DrawableResource.FromFile(Resource.Image.CancelDrawable),
                                                            }.Column(1).Invoke(image => image.GestureRecognizers.Add(new TapGestureRecognizer()
                                                                .Bind(TapGestureRecognizer.CommandProperty, nameof(EventEditorViewModel.ResetCommentCommand))
                                                                .Bind(TapGestureRecognizer.CommandParameterProperty, ".")))
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }.Bind(Layout.PaddingProperty, nameof(EventEditorViewModel.LeftRightPadding))
                            }
                        }
                    }.Row(1)
                }
            });

            //btn control
            btnAction
                .Bind(View.MarginProperty, nameof(EventEditorViewModel.LeftRightPadding))
                .Bind(BottomButtonControl.ButtonCommandProperty, nameof(EventEditorViewModel.SaveCommand));
        }
    }
}
