using Microsoft.Office.Interop.Outlook;

namespace LibGoogleTool
{
    /// <summary>
    /// Singleton holding the desktop client's Application and its MAPI NameSpace.
    /// </summary>
    public class OutlookBase<T> : SingletonBase<T> where T : class
    {
        public static Application oApp;
        protected NameSpace oNameSpace;

        protected OutlookBase()
        {
            oApp = new Application();
            oNameSpace = oApp.GetNamespace("MAPI");
        }

        /// <summary>
        /// True while the client still answers through the NameSpace.
        /// </summary>
        public bool IsActive()
        {
            try
            {
                return oNameSpace.Folders != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Drops the instance, so the next GetInstance connects anew.
        /// </summary>
        public static void ClearInstance()
        {
            instance = null;
        }
    }
}
