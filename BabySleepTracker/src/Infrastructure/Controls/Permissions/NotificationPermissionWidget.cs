/*
 * Supplies the notification permission's granted and denied wording to the shared tile, which
 * picks between them from IsAllowed and recolors itself.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Controls.Permissions
{
    public sealed class NotificationPermissionWidget : PermissionStatusWidgetBase
    {
        public NotificationPermissionWidget()
        {
            AllowedText = LocalizedResources.Permissions_Notifications_Allowed;
            ForbiddenText = LocalizedResources.Permissions_Notifications_Forbidden;
        }
    }
}
