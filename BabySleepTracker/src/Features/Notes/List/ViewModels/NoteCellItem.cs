/*
 * Wraps a note DTO for display in the notes list. It exposes the note's id, date, trimmed text and
 * light/dark colours, plus cell margins that depend on device type and list position.
 */
using System;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.DayNotes;

namespace BabySleepTracker.Features.Notes.List.ViewModels
{
    public sealed class NoteCellItem : CellItemBase
    {
        public NoteDto InnerItem { get; }

        public NoteCellItem(NoteDto innerItem)
        {
            InnerItem = innerItem;
            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        public int Id => InnerItem.DbId;

        public DateTime Date => InnerItem.Date;

        public string Text
        {
            get
            {
                // Blank or whitespace-only notes show a placeholder instead of an empty cell.
                if (string.IsNullOrWhiteSpace(InnerItem.Text))
                {
                    return "- Note -";
                }

                return InnerItem.Text.Trim();
            }
        }

        public LightDarkModel ColorModel { get; }

        /// <summary>
        /// On phones the first item gets 12 and the others 8; on other devices the first gets 14
        /// and the others 12.
        /// </summary>
        protected override int Top => DeviceHelper.IsPhone ? IsFirst ? 12 : 8 : IsFirst ? 14 : 12;

        /// <summary>
        /// The last item gets 68 on every device type; the others get 8 on phones and 12 elsewhere.
        /// </summary>
        protected override int Bottom => DeviceHelper.IsPhone ? IsLast ? 68 : 8 : IsLast ? 68 : 12;
    }
}
