/*
 * One package from update.ini with its title, author, required flag and version, plus only those
 * files that differ locally; Checked starts out true.
 */
namespace Plugins.AutoUpdate
{
    using System;
    using System.Collections.Generic;

    public class UpdateInfoList
    {
        public string Title { get; set; }

        public string Author { get; set; }

        public bool IsRequired { get; set; }

        public List<UpdateInfoItem> FileList { get; set; }

        public bool Checked { get; set; }

        public string Version { get; set; }
    }
}
