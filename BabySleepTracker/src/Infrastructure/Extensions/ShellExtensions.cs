using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class ShellExtensions
    {
        /// <summary>
        /// Goes one page back in the Shell's navigation stack.
        /// </summary>
        public static Task GoBack(this Shell shell) => shell.GoToAsync("..");
    }
}
