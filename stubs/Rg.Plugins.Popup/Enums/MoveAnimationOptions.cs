// Stand-in for Rg.Plugins.Popup's MoveAnimationOptions: the side a popup's content moves in from.
namespace Rg.Plugins.Popup.Enums;

public enum MoveAnimationOptions
{
    Top,
    Bottom,
    Left,
    Right
}
