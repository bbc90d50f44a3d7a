using BabySleepTracker.Areas.DayNotes.Resources;
using BabySleepTracker.Infrastructure.Pages;
using XamarinForms.Core.Controls.Buttons;

namespace BabySleepTracker.Areas.DayNotes.Editor
{
  public partial class DayNoteEditorPage : PageWithBanner
  {
  }
}
