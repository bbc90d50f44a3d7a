/*
 * Wraps one DayNoteDto as a list cell, exposing its id, date, day status and display text for
 * binding. Id, Date and DayStatus read straight through to the wrapped dto. Vertical spacing comes
 * from overriding Top and Bottom, with extra bottom space on the last cell.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.DayNotes.List.ViewModels
{
    public sealed class DayNoteCellItem : CellItemBase
    {
        public DayNoteCellItem(DayNoteDto innerItem)
        {
            InnerItem = innerItem;
        }

        public DayNoteDto InnerItem { get; }

        /// <summary>
        /// Id.
        /// </summary>
        public int Id => InnerItem.DbId;

        /// <summary>
        /// Дата.
        /// </summary>
        public DateTime Date => InnerItem.Date;

        /// <summary>
        /// Текст.
        /// </summary>
        public string Text
        {
            get
            {
                // A note whose text is empty or only whitespace shows its localized day status
                // between dashes instead, so it still has a visible line.
                if (string.IsNullOrWhiteSpace(InnerItem.Text))
                {
                    return $"- {LocalizationHelper.GetDayStatusLocalization(DayStatus)} -";
                }

                return InnerItem.Text.Trim();
            }
        }

        /// <summary>
        /// Статус заметки.
        /// </summary>
        public DayStatusEnum DayStatus => InnerItem.DayStatus;

        /// <summary>
        /// Есть ли текст.
        /// </summary>
        public bool HasText => !string.IsNullOrWhiteSpace(InnerItem.Text);

        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        /// <summary>
        /// The last cell gets 96 at the bottom instead of the usual 4 or 6, and IsLast changes as
        /// the list appends pages.
        /// </summary>
        protected override int Bottom => IsLast ? 96 : DeviceHelper.OnIdiom(4, 6);
    }
}
