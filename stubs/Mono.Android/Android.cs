// Stand-in for Mono.Android: there is no Android runtime here. A context is a plain object the
// host hands to what the Android head creates; a Java handle is never transferred.
namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer
    }
}
