using System.Collections.Generic;

namespace Glowbz {
	/// <summary>
	/// This is a utility class that holds reference to log items and whether or not the log is enabled, and whether or not to render with the Visualizer class
	/// </summary>
	public static class Logger {
		private static List<string> log = new List<string>(50);
		private static int logIndex = 0;
		private static bool autoScroll = true, logEnabled = false, displayLog = false;
		private static int logEntryDisplayCount = 50;
		
		#region properties
		
		/// <summary>
		/// The log contents
		/// </summary>
		public static List<string> Log {
			get { return log; }
			set { log = value; }
		}
		
		/// <summary>
		/// The current index of the log
		/// </summary>
		public static int LogIndex {
			get { return logIndex; }
			set { logIndex = value; }
		}
		
		/// <summary>
		/// Flag for whether or not the log is enabled
		/// </summary>
		public static bool LogEnabled {
			get { return logEnabled; }
			set { logEnabled = value; }
		}
		
		/// <summary>
		/// Flag for whether or not the log should be displayed with the Visualizer class
		/// </summary>
		public static bool DisplayLog {
			get { return displayLog; }
			set { displayLog = value; }
		}
		public static bool AutoScroll {
			get { return autoScroll; }
			set { autoScroll = value; }
		}
		public static int LogEntryDisplayCount {
			get { return logEntryDisplayCount; }
			set { logEntryDisplayCount = value; }
		}
		
		#endregion properties

		public static void AddLog(string entry) {
			if(logEnabled)
				log.Add(entry);
		}
	}
}
