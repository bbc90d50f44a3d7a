
namespace BabySleepTracker.Infrastructure.Services;

public sealed partial class DataSyncFacade : IDataSyncFacade
{
}
