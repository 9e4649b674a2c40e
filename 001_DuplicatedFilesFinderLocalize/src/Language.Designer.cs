using System.Resources;

namespace DuplicatedFilesFinder.Localize
{
	/// <summary>
	/// Access to the texts of Language.resx.
	/// </summary>
	internal class Language
	{
	    private static ResourceManager resourceMan;

	    internal static ResourceManager ResourceManager
	    {
	        get
	        {
	            if (resourceMan == null)
	            {
	                resourceMan = new ResourceManager("DuplicatedFilesFinder.Localize.Language", typeof(Language).Assembly);
	            }

	            return resourceMan;
	        }
	    }
	}
}
