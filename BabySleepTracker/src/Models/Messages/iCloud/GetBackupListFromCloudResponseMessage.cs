/*
 * Carries a read-only collection of CloudBackupCellItem as its Value; unlike most messages here it
 * is not sealed, so it can be derived from.
 */
using BabySleepTracker.Areas.Settings.Backup.Items;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Models.Messages.iCloud;

public class GetBackupListFromCloudResponseMessage(
    IReadOnlyCollection<CloudBackupCellItem> value)
    : ValueChangedMessage<IReadOnlyCollection<CloudBackupCellItem>>(value)
{ }
