/*
 * All settings of the app as synced with the server: one JSON text per settings group, written
 * and read by DataSyncFacade under the "settings" key.
 */
namespace BabySleepTracker.Models.Common.Settings;

public sealed class RootPreferencesDto
{
    public string Application { get; set; }
    public string Sleeps { get; set; }
    public string Events { get; set; }
    public string ShortReview { get; set; }
    public string SleepPlace { get; set; }
    public string TimeZone { get; set; }
    public string TimeCalc { get; set; }
    public string Chart { get; set; }
    public string SleepExcelReport { get; set; }
    public string EventExcelReport { get; set; }
    public string Norms { get; set; }
    public string RatioDiagram { get; set; }
    public string ReportsAndDiagrams { get; set; }
    public string Widget { get; set; }
}
