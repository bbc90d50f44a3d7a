/*
 * Gives C# code typed access to icons declared in the XAML dictionary, where each key maps to an
 * image file name. The constructor loads those keyed FileImageSource entries into an Icons
 * instance. The static properties do not read from that instance: each one looks its key up in
 * Application.Current.Resources on every access and casts the result. They therefore work only
 * after the application's resources can resolve these keys.
 */
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Resources {
	public partial class Icons : ResourceDictionary {
		/// <summary>
		/// InitializeComponent parses the XAML and adds every keyed FileImageSource to this
		/// dictionary; without this call the instance stays empty.
		/// </summary>
		public Icons() {
			InitializeComponent();
		}

		/// <summary>
		/// If Application.Current is null, the lookup fails with NullReferenceException. A key the
		/// application's resources cannot resolve throws instead of returning null. An entry that
		/// is not a FileImageSource fails the cast.
		/// </summary>
		public static FileImageSource IndicatorsMenuIcon => (FileImageSource)Application.Current.Resources["IndicatorsMenuIcon"];
		public static FileImageSource ReportsMenuIcon => (FileImageSource)Application.Current.Resources["ReportsMenuIcon"];

		public static FileImageSource BoyIcon => (FileImageSource)Application.Current.Resources["BoyIcon"];

		public static FileImageSource AlarmIcon => (FileImageSource)Application.Current.Resources["AlarmIcon"];

		public static FileImageSource TimeCalcIcon => (FileImageSource)Application.Current.Resources["TimeCalcIcon"];

		public static FileImageSource SupportIcon => (FileImageSource)Application.Current.Resources["SupportIcon"];

		public static FileImageSource BuyIcon => (FileImageSource)Application.Current.Resources["BuyIcon"];

		public static FileImageSource BackupMenuIcon => (FileImageSource)Application.Current.Resources["BackupMenuIcon"];

		/// <summary>
		/// The key and the file differ here: FaqMenuIcon resolves to the image named
		/// ic_releaseNotes.
		/// </summary>
		public static FileImageSource FaqMenuIcon => (FileImageSource)Application.Current.Resources["FaqMenuIcon"];

		public static FileImageSource HelpMenuIcon => (FileImageSource)Application.Current.Resources["HelpMenuIcon"];

		public static FileImageSource MessagesMenuIcon => (FileImageSource)Application.Current.Resources["MessagesMenuIcon"];

		public static FileImageSource HamburgerIcon => (FileImageSource)Application.Current.Resources["HamburgerIcon"];

		public static FileImageSource DisclosureIcon => (FileImageSource)Application.Current.Resources["DisclosureIcon"];

		/// <summary>
		/// NightIcon and DayIcon are separate entries, so a caller picks one per case rather than
		/// toggling a single source.
		/// </summary>
		public static FileImageSource NightIcon => (FileImageSource)Application.Current.Resources["NightIcon"];

		public static FileImageSource DayIcon => (FileImageSource)Application.Current.Resources["DayIcon"];

		public static FileImageSource PrevDayIcon => (FileImageSource)Application.Current.Resources["PrevDayIcon"];

		public static FileImageSource EventIcon => (FileImageSource)Application.Current.Resources["EventIcon"];

		public static FileImageSource SettingsMenuIcon => (FileImageSource)Application.Current.Resources["SettingsMenuIcon"];

		public static FileImageSource NoteToolbarIcon => (FileImageSource)Application.Current.Resources["NoteToolbarIcon"];

		public static FileImageSource FilterIcon => (FileImageSource)Application.Current.Resources["FilterIcon"];

		public static FileImageSource FilterEmptyIcon => (FileImageSource)Application.Current.Resources["FilterEmptyIcon"];

		public static FileImageSource SiteIcon => (FileImageSource)Application.Current.Resources["SiteIcon"];

		public static FileImageSource VkMenuIcon => (FileImageSource)Application.Current.Resources["VkMenuIcon"];

		public static FileImageSource ViberMenuIcon => (FileImageSource)Application.Current.Resources["ViberMenuIcon"];

		public static FileImageSource TelegramMenuIcon => (FileImageSource)Application.Current.Resources["TelegramMenuIcon"];

		public static FileImageSource FacebookIcon => (FileImageSource)Application.Current.Resources["FacebookIcon"];

		public static FileImageSource InstagramIcon => (FileImageSource)Application.Current.Resources["InstagramIcon"];

		public static FileImageSource WhatsappIcon => (FileImageSource)Application.Current.Resources["WhatsappIcon"];

		public static FileImageSource DiscordIcon => (FileImageSource)Application.Current.Resources["DiscordIcon"];

		public static FileImageSource TextModeIcon => (FileImageSource)Application.Current.Resources["TextModeIcon"];

		/// <summary>
		/// Each key string must match an x:Key in the XAML exactly. A rename on only one side
		/// compiles but fails at the first access.
		/// </summary>
		public static FileImageSource BarModeIcon => (FileImageSource)Application.Current.Resources["BarModeIcon"];

	}
}
