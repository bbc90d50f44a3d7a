using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Borders
{
    public class InputBorder : Frame
    {
    }
}
