using System.Globalization;

namespace LibGoogleTool
{
    public static class clsOs
    {
        /// <summary>
        /// The OS's UI culture for eLang.System, else the chosen language; en-US if unknown.
        /// </summary>
        public static CultureInfo GetUILocale(eLang lang)
        {
            switch (lang)
            {
                case eLang.System:
                    return CultureInfo.InstalledUICulture;
                case eLang.Japanese:
                    return new CultureInfo("ja-JP");
                default:
                    return new CultureInfo("en-US");
            }
        }
    }
}
