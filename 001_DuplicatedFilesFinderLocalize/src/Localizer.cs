namespace DuplicatedFilesFinder.Localize
{
	/// <summary>
	/// Texts of this app's language resources for callers outside this library.
	/// </summary>
	public static class Localizer
	{
	    public static string GetRadGridString(string id)
	    {
	        return Language.ResourceManager.GetString(id);
	    }
	}
}
