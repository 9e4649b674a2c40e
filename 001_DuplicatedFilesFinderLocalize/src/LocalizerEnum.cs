/*
 * Passes the given type and Language.ResourceManager to the base converter.
 */
using System;

namespace DuplicatedFilesFinder.Localize
{
	public class LocalizerEnum : LocalizeEnumConverter
	{
	    public LocalizerEnum(Type type) : base(type, Language.ResourceManager)
	    {
	    }
	}
}
