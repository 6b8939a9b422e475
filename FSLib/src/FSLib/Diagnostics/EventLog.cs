/*
 * Static overloads that each fill in defaults and forward to the seven-argument WriteLog, which
 * registers the event source when it does not yet exist and then writes one entry. The defaults
 * are Information type, event ID 0, category 0 and no raw data; the overloads without a source use
 * "aspnet" in the "ASP.net Application" log.
 */
using System.Diagnostics;

namespace FSLib.Diagnostics
{
    public class EventLog
    {
        public static void WriteLog(string mess, EventLogEntryType type, int eventid, short category, byte[] rawbytes, string source, string DisplayName)
        {
            // DisplayName is passed to CreateEventSource as the log name; registering a new source
            // requires administrative rights.
            if (!System.Diagnostics.EventLog.SourceExists(source))
                System.Diagnostics.EventLog.CreateEventSource(source, DisplayName);
            System.Diagnostics.EventLog.WriteEntry(source, mess, type, eventid, category, rawbytes);
        }
        public static void WriteLog(string mess, EventLogEntryType type, int eventid, short category, string source, string DisplayName)
        {
            WriteLog(mess, type, eventid, category, null, source, DisplayName);
        }
        public static void WriteLog(string mess, EventLogEntryType type, int eventid, string source, string DisplayName)
        {
            WriteLog(mess, type, eventid, (short)0, null, source, DisplayName);
        }
        public static void WriteLog(string mess, EventLogEntryType type, string source, string DisplayName)
        {
            WriteLog(mess, type, 0, (short)0, null, source, DisplayName);
        }
        public static void WriteLog(string mess, string source, string DisplayName)
        {
            WriteLog(mess, EventLogEntryType.Information, 0, (short)0, null, source, DisplayName);
        }
        public static void WriteLog(string mess, string source)
        {
            // The source name doubles as the log name here.
            WriteLog(mess, EventLogEntryType.Information, 0, (short)0, null, source, source);
        }
        public static void WriteLog(string mess)
        {
            WriteLog(mess, EventLogEntryType.Information);
        }
        public static void WriteLog(string mess, EventLogEntryType type)
        {
            WriteLog(mess, type, 0, (short)0, null, "aspnet", "ASP.net Application");
        }
    }
}
