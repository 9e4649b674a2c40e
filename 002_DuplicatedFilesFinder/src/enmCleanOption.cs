/*
 * Cleanup choices with explicit values 1 and 2, turned into display text through the LocalizerEnum
 * type converter.
 */
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    public enum enmCleanOption
    {
        UnexistingFiles = 1,
        UniqueFiles = 2
    }

}
