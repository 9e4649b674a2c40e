/*
 * Keys for report column titles. ReportControl calls Localize on each one to set a grid column's
 * HeaderText.
 */
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;


namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    public enum enmReportFilesColumns
    {
        Hash,
        RangeSize,
        Extension,
        Device,
        Path,
        Name,
        Size
    }

}
