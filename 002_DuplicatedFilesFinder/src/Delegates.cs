/*
 * Delegate signatures for passing a log message or a dffFile to UI callbacks.
 */
namespace DuplicatedFilesFinder
{
    internal delegate void UiAddLog(string message);
    internal delegate void UiHashFileCompleted(dffFile file);
}
