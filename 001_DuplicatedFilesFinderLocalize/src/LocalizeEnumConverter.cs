using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace DuplicatedFilesFinder.Localize
{
	/// <summary>
	/// Shows an enum value as the resource "EnumTypeName_MemberName", or as the member name where
	/// the resources hold no such text.
	/// </summary>
	public class LocalizeEnumConverter : EnumConverter
	{
	    private ResourceManager mResourceManager;

	    public LocalizeEnumConverter(Type type, ResourceManager resourceManager) : base(type)
	    {
	        mResourceManager = resourceManager;
	    }

	    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	    {
	        if (destinationType == typeof(string) && value != null && Enum.IsDefined(EnumType, value))
	        {
	            string name = Enum.GetName(EnumType, value);

	            return mResourceManager.GetString(EnumType.Name + "_" + name, culture) ?? name;
	        }

	        return base.ConvertTo(context, culture, value, destinationType);
	    }
	}
}
