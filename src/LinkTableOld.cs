/*
 * Reads a link table saved as "Setting.xml" in the parent of the user app-data folder, then
 * deletes that file. When the file is absent, it returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace gCalendarSync
{
    [Serializable]
    [XmlRoot("LinkTable")]
    public class LinkTableOld
    {
        /// <summary>
        /// This path points one level above UserAppDataPath.
        /// </summary>
        static string xmlFileName = Path.Combine(Application.UserAppDataPath, "..", "Setting.xml");

        public static LinkTableOld Load()
        {
            if (File.Exists(xmlFileName))
            {
                LinkTableOld result = new LinkTableOld();
                XmlSerializer s = new XmlSerializer(result.GetType());
                using (FileStream fs = new FileStream(xmlFileName, FileMode.Open))
                {
                    result = (LinkTableOld)s.Deserialize(fs);
                }
                try
                {
                    // Deletion errors are ignored. If the delete fails, the next Load reads and
                    // returns the same file again.
                    File.Delete(xmlFileName);
                }
                catch (Exception)
                {
                }
                return result;
            }
            else
                return null;
        }

        public List<LinkData> data = new List<LinkData>();

    }
}
