// Stand-in for Telerik UI for WinForms' grid localization provider (Telerik.WinControls.GridView),
// which no registry here serves. The grid asks CurrentProvider for each text it shows.
namespace Telerik.WinControls.UI.Localization
{
    public class RadGridLocalizationProvider
    {
        private static RadGridLocalizationProvider mCurrentProvider = new RadGridLocalizationProvider();

        public static RadGridLocalizationProvider CurrentProvider
        {
            get { return mCurrentProvider; }
            set { mCurrentProvider = value; }
        }

        /// <summary>
        /// Without a program's own provider the id itself is shown.
        /// </summary>
        public virtual string GetLocalizedString(string id)
        {
            return id;
        }
    }
}
