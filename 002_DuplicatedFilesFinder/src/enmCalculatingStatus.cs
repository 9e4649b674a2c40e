/*
 * States of a calculation: not calculated, queued, in progress, done or failed.
 */
using System.Reflection;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum enmCalculatingStatus
    {
        NotCalulated,
        InProgress,
        Done,
        Error,
        InQueue
    }

}
