// Stands in for Xamarin.CommunityToolkit's XCT.Init: the call that makes a platform head load the
// toolkit assembly. Here the assembly is referenced directly, so there is nothing to set up.
namespace Xamarin.CommunityToolkit.Helpers;

public static class XCT
{
    public static void Init()
    {
    }
}
