/*
 * Describes one file that differs from its server version, named relative to the startup folder.
 */
namespace Plugins.AutoUpdate
{
    public class UpdateInfoItem
    {
        public string FileName { get; set; }

        public string NewVersion { get; set; }

        public string NowVersion { get; set; }

        public string DownloadUrl { get; set; }
    }
}
