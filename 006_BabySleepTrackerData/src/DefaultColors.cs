namespace BabySleepTracker.Data
{
	/// <summary>
	/// Цвета компонентов по умолчанию.
	/// </summary>
	public static class DefaultColors
    {
		/// <summary>
		/// Светлый цвет (для ребенка).
		/// </summary>
	    public static string ChildLight => "#F5F5F5";
		/// <summary>
		/// Темный цвет (для ребенка).
		/// </summary>
        public static string ChildDark => "#46406B";
    }
}
