// Stand-in for Xamarin.Essentials.MainThread: work goes through the Dispatcher hook that the host
// sets to its main-thread queue; without one it runs inline.
namespace Xamarin.Essentials;

public static class MainThread
{
    public static Action<Action> Dispatcher { get; set; }

    public static void BeginInvokeOnMainThread(Action action)
    {
        if (Dispatcher == null)
            action();
        else
            Dispatcher(action);
    }

    public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
    {
        var done = new TaskCompletionSource();
        BeginInvokeOnMainThread(async () =>
        {
            try
            {
                await funcTask();
                done.SetResult();
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
        });
        return done.Task;
    }
}
