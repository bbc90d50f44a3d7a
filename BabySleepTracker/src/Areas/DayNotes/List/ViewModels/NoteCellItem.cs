/*
 * Wraps one note DTO as a list cell. It exposes the note's database id, date and display text, and
 * builds its light and dark colour pair once in the constructor.
 */
using System;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.DayNotes.List.ViewModels
{
    public sealed class NoteCellItem : CellItemBase
    {
        public NoteDto InnerItem { get; }

        #region Init

        public NoteCellItem(NoteDto innerItem)
        {
            InnerItem = innerItem;

            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        #endregion
        
        #region Properties

        public int Id => InnerItem.DbId;
        public DateTime Date => InnerItem.Date;
        /// <summary>
        /// Blank or whitespace-only text shows a placeholder, and other text is trimmed. For
        /// example, "  nap  " is shown as "nap".
        /// </summary>
        public string Text => string.IsNullOrWhiteSpace(InnerItem.Text) ? "- Note -" : InnerItem.Text.Trim();
        public LightDarkModel ColorModel { get; }

        #endregion
    }
}
