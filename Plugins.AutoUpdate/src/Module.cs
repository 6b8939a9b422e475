namespace Plugins.AutoUpdate
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The plug-in's instance and its settings in the host configuration's [autoupdate] section.
    /// </summary>
    public static class Module
    {
        public static Main M;

        /// <summary>0: off, -1: at every start, N: every N days.</summary>
        public static int CheckUpdateRate
        {
            get { return M.M_ConfigItem.GetConfig("autoupdate", "CheckUpdateRate", 1); }
            set { M.M_ConfigItem.SetConfig("autoupdate", "CheckUpdateRate", value); }
        }

        public static DateTime LastUpdate
        {
            get
            {
                DateTime d;
                return DateTime.TryParse(M.M_ConfigItem.GetConfig("autoupdate", "LastUpdate", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
            }
            set { M.M_ConfigItem.SetConfig("autoupdate", "LastUpdate", value.ToString("s")); }
        }

        /// <summary>The folder that holds update.ini, ending with '/'.</summary>
        public static string UpdateUrl
        {
            get { return M.M_ConfigItem.GetConfig("autoupdate", "UpdateUrl", ""); }
        }
    }
}
