/*
 * Status bar message kinds, from ready through loading the database and populating the view, each
 * turned into display text by LocalizerEnum.
 */
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    public enum enmMessageStatus
    {
        Ready,
        LoadingDatabase,
        PopulatingView,
        SelectedFileInfo
    }

}
