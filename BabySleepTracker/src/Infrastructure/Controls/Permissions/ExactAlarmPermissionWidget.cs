/*
 * Gives the shared permission tile its localized exact-alarm texts, one shown when the permission
 * is granted and one when denied.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Controls.Permissions
{
    public sealed class ExactAlarmPermissionWidget : PermissionStatusWidgetBase
    {
        public ExactAlarmPermissionWidget()
        {
            AllowedText = LocalizedResources.Permissions_ExactAlarm_Allowed;
            ForbiddenText = LocalizedResources.Permissions_ExactAlarm_Forbidden;
        }
    }
}
