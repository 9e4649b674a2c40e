/*
 * Engine choices: SHA1, MD5, several CR32 variants whose names carry a size, and SIZE.
 * LocalizerEnum supplies their display text.
 */
using System.Reflection;
using System.ComponentModel;
using DuplicatedFilesFinder.Localize;

namespace DuplicatedFilesFinder
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [TypeConverter(typeof(LocalizerEnum))]
    public enum enmEngineType
    {
        SHA1,
        MD5,
        CR32,
        CR32_1MB,
        CR32_5MB,
        CR32_10MB,
        CR32_50MB,
        CR32_100MB,
        SIZE
    }

}
