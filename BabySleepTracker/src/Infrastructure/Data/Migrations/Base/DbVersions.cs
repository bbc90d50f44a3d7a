namespace BabySleepTracker.Infrastructure.Data.Migrations.Base
{
    /// <summary>
    /// Schema versions that the earlier migrations are named by.
    /// </summary>
    public enum DbVersions
    {
        Version14 = 14,
        Version21 = 21,
        Version23 = 23,
        Version25 = 25,
        Version27 = 27,
        Version28 = 28,
    }
}
