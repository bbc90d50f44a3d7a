namespace BabySleepTracker.Infrastructure.Widgets.Stats {
    
    
    using Xamarin.Forms;
    
    
    public partial class SingleStatsCell : global::Xamarin.Forms.ContentView {
        
        public SingleStatsCell() {
            InitializeComponent();
        }
    }
}
