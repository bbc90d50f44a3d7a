namespace BabySleepTracker.Data
{
	/// <summary>
	/// Константы приложения.
	/// </summary>
	public static class Const
    {
	    /// <summary>
	    /// Разделитель между тегами.
	    /// </summary>
	    public static string Separator => ";";
    }
}
