/*
 * Holds one parsed update.ini: changed packages of the main program and of plugins keyed by
 * package name, the raw Corel entries, and the server message.
 */
namespace Plugins.AutoUpdate
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class UpdateInfoCollection
    {
        public Dictionary<string, UpdateInfoList> UpdatePluginsList { get; set; }

        public Dictionary<string, UpdateInfoList> UpdateMainList { get; set; }

        public Dictionary<string, string> UpdateCore { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Compared with the stored lastmessageid so each message is shown only once.
        /// </summary>
        public int MessageID { get; set; }

        public string MessageUrl { get; set; }
    }
}
