/*
 * File size buckets stored as single-bit flag values that double from 1 to 2048, so buckets
 * combine into one mask; for example, Less_05K | Over_1T is 2049. Unknow is 0 and sets no bit.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    [Flags]
    public enum enmRangeSize
    {
        Unknow              = 0,
        Less_05K            = 1,
        Between_05K_To_1K   = 2,
        Between_1K_To_10K   = 4,
        Between_10K_To_100K = 8,
        Between_100K_To_1M  = 16,
        Between_1M_To_10M   = 32,
        Between_10M_To_100M = 64,
        Between_100M_To_1G  = 128,
        Between_1G_To_10G   = 256,
        Between_10G_To_100G = 512,
        Between_100G_To_1T  = 1024,
        Over_1T             = 2048
    }

}
