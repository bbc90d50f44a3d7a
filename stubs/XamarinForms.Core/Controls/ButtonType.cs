// Stand-in for XamarinForms.Core.Controls.ButtonType (the maker's framework): a Faceless button
// shows no disclosure mark.
namespace XamarinForms.Core.Controls;

public enum ButtonType
{
    Normal,
    Faceless
}
