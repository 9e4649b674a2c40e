/*
 * Message box kinds: the one used when a process is already running and the one for an invalid
 * file selection. LocalizerEnum provides their text.
 */
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    public enum enmMessageBox
    {
        AlreadyRunning,
        InvalidSelectionsFiles
    }

}
