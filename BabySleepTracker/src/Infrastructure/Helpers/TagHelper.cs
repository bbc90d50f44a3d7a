/*
 * Translates tag types from a raw int or from SleepTagTypeEnum into CommonTagTypeEnum, and from an
 * int into SleepTagTypeEnum; both int versions are marked Obsolete.
 */
using System;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class TagHelper
    {
        [Obsolete]
        public static CommonTagTypeEnum GetTagTypeEnum(int type)
        {
            // Ints 0, 1 and 2 map to neutral, positive and negative; any other value, such as -1
            // or 3, yields None.
            return type switch
            {
                0 => CommonTagTypeEnum.NeutralTag,
                1 => CommonTagTypeEnum.PositiveTag,
                2 => CommonTagTypeEnum.NegativeTag,
                _ => CommonTagTypeEnum.None
            };
        }

        public static CommonTagTypeEnum GetTagTypeEnum(SleepTagTypeEnum type)
        {
            return type switch
            {
                SleepTagTypeEnum.NeutralTag => CommonTagTypeEnum.NeutralTag,
                SleepTagTypeEnum.PositiveTag => CommonTagTypeEnum.PositiveTag,
                SleepTagTypeEnum.NegativeTag => CommonTagTypeEnum.NegativeTag,
                _ => CommonTagTypeEnum.None
            };
        }

        [Obsolete]
        public static SleepTagTypeEnum GetTagTypeEnum2(int type)
        {
            // With no discard arm, any value outside 0 to 2 throws SwitchExpressionException
            // instead of returning a default.
            return type switch
            {
                0 => SleepTagTypeEnum.NeutralTag,
                1 => SleepTagTypeEnum.PositiveTag,
                2 => SleepTagTypeEnum.NegativeTag
            };
        }
    }
}
