using System;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    /// <summary>
    /// Localized text of an enum value, read through LocalizerEnum.
    /// </summary>
    internal static class EnumExtensions
    {
        public static string Localize(this Enum value)
        {
            return new LocalizerEnum(value.GetType()).ConvertToString(value);
        }
    }
}
