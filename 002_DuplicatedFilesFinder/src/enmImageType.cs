using System.Reflection;

namespace DuplicatedFilesFinder
{
    /// <summary>
    /// Indexes of the computer tree's ImageList, in the order its images are added.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum enmImageType
    {
        Desktop,
        ComputerDrive,
        CDRom,
        Network,
        Removable,
        Unknown,
        Directory
    }

}
