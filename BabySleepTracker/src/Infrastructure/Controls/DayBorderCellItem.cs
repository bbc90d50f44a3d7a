/*
 * Stores two dates and turns them into one bold, smallest-size label: the top date's short
 * day-month, two line-break spans, then the bottom date's.
 */
using System;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Enums;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class DayBorderCellItem : CellItemBase
    {
        private readonly DateTime _topDate;
        private readonly DateTime _bottomDate;

        public DayBorderCellItem(DateTime topDate, DateTime bottomDate)
        {
            _topDate = topDate;
            _bottomDate = bottomDate;
        }

        public TimeStateEnum TimeState { get; set; }

        /// <summary>
        /// Built anew on every read, not cached, so each binding gets a fresh FormattedString.
        /// </summary>
        public FormattedString Text => new FormattedString
        {
            Spans =
            {
                SpanFactory.Secondary(I18nHelper.DayMonthShort(_topDate), FontSizes.Smallest, FontAttributes.Bold),
                new LineBreak(3),
                new LineBreak(3),
                SpanFactory.Secondary(I18nHelper.DayMonthShort(_bottomDate), FontSizes.Smallest, FontAttributes.Bold)
            }
        };
    }
}
