using BabySleepTracker.Infrastructure.Services.Abstractions;

namespace BabySleepTracker.Infrastructure.Services;

public sealed partial class DataSyncFacade : IDataSyncFacade
{
}
