/*
 * Supplies grid control text by looking up each id, prefixed with "RadGrid_", through
 * Localize.Localizer.
 */
namespace DuplicatedFilesFinder
{
    public class RadGridLocalizeProvider : Telerik.WinControls.UI.Localization.RadGridLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            return Localize.Localizer.GetRadGridString("RadGrid_" + id);
        }
    }
}
