/*
 * Gives the shared permission tile its battery-optimisation exemption texts, one for the granted
 * state and one for the denied state.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Controls.Permissions
{
    public sealed class BatteryIgnorePermissionWidget : PermissionStatusWidgetBase
    {
        public BatteryIgnorePermissionWidget()
        {
            AllowedText = LocalizedResources.Permissions_Battery_Allowed;
            ForbiddenText = LocalizedResources.Permissions_Battery_Forbidden;
        }
    }
}
