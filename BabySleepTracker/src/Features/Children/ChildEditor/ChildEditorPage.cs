/*
 * Xamarin.Forms page for editing a child: it builds its XAML layout, adds a back button on iOS
 * only, places the inherited banner in the root grid, and focuses the name field each time it
 * appears.
 */
namespace BabySleepTracker.Features.Children.ChildEditor;

using Xamarin.Forms;

using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ChildEditorPage : PageWithBanner
{
    /// <summary>
    /// The key's value is its own name, "ChildForEditKey".
    /// </summary>
    public static string ChildForEditKey => nameof(ChildForEditKey);

    protected override void OnAppearing()
    {
        txtName.Focus();

        base.OnAppearing();
    }
    
    public ChildEditorPage()
    {
        // Must run first, because the XAML creates txtName, grdRoot and btnSave, which the
        // following lines use.
        InitializeComponent();

        if (DeviceHelper.IsIos)
        {
            this.CreateBackButton();
        }

        LocateBanner(grdRoot, 2);

        btnSave.Margin = PageHelper.GetBottomButtonMargin(this);
    }
}
