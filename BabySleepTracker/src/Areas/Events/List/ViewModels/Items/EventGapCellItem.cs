/*
 * Row for the gap between events inside a parent sleep or wake period, showing how long the gap
 * lasts. The text is built once on first read and cached, so TimeState must be set before then.
 */
using BabySleepTracker.Areas.Events.List.ViewModels.Items.Base;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Events.List.ViewModels.Items
{
    public sealed class EventGapCellItem : EventListCellItemBase
    {
        private readonly TimeSpan _duration;
        private FormattedString _formattedText;

        public EventGapCellItem(TimeSpan duration, ISleepOrWakeDto parentSleepOrWake, EventParentTypeEnum parentType)
            : base(parentSleepOrWake, parentType)
        {
            _duration = duration;
        }
        public FormattedString FormattedText
        {
            get
            {
                if (_formattedText is null)
                {
                    _formattedText = new FormattedString();
                    // Any positive span, even 30 seconds (TotalMinutes 0.5), takes this branch and
                    // uses the hours-and-minutes spans; a zero or negative span falls to the
                    // less-than-a-minute text.
                    if (_duration.TotalMinutes > 0)
                    {
                        IList<Span> listText = StringManager.GetHoursAndMinutesFormattedString(_duration, FontHelper.SecondaryTextFontSize, FontHelper.SecondaryTextFontSize);
                        var primaryColor = TimeState == TimeStateEnum.Past
                            ? Colors.PrimaryTextLight
                            : Colors.SecondaryTextLight;
                        var secondaryColor = TimeState == TimeStateEnum.Past
                            ? Colors.PrimaryTextDark
                            : Colors.SecondaryTextDark;
                        // The spans from the helper are recolored here, so past gaps use the
                        // primary colors and other gaps the secondary ones, each with light and
                        // dark theme variants.
                        foreach (var rest in listText)
                        {
                            rest.SetAppThemeColor(Span.TextColorProperty, primaryColor, secondaryColor);
                        }
                        _formattedText.Spans.AddRange(listText);
                    }
                    else
                    {
                        // This fallback always uses the primary colors, whatever the TimeState.
                        _formattedText.Spans.Add(new Span()
                            .Text(LocalizedResources.Common_Duration_LessMinute)
                            .Font(FontHelper.SecondaryTextFontSize)
                            .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
                    }
                }

                return _formattedText;
            }
        }
    }
}
