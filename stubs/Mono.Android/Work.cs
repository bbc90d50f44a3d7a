// Stand-in for AndroidX.Work (WorkManager): there is no work scheduler here; the host creates a
// worker and calls DoWork as the scheduler would.
using Android.Content;
using Android.Runtime;

namespace AndroidX.Work;

public sealed class WorkerParameters
{
}

public abstract class ListenableWorker
{
    public sealed class Result
    {
        public static Result InvokeSuccess() => new();
    }
}

public abstract class Worker : ListenableWorker
{
    protected Worker(IntPtr javaReference, JniHandleOwnership transfer)
    {
    }

    protected Worker(Context context, WorkerParameters workerParams)
    {
    }

    public abstract Result DoWork();
}
