/*
 * Tag kinds for a shared control: None, SleepPlace or Tag.
 */
namespace BabySleepTracker.Infrastructure.Controls;

public enum CommonTagTypeEnum
{
    None,

    SleepPlace,

    Tag
}
