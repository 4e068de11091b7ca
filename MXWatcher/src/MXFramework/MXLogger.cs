using System;
using System.Collections.Specialized;
using System.IO;
using MXMessageClasses.DataPacks;

namespace MXFramework
{
	/// <summary>
	/// The alarm log of the units, a text file in the working folder with one line per change:
	/// the unit's IP, the time, and the alarm that was raised or cleared. Nothing is written while
	/// error logging is off in the options.
	/// </summary>
	public class MXLogger
	{
		private const string KLogFileName = "MXWatcherLog.txt";
		private static string m_LogFileName;
		private static object m_Lock = new object();

		public static void InitLogger()
		{
			m_LogFileName = Path.Combine(Directory.GetCurrentDirectory(), KLogFileName);
			if (!File.Exists(m_LogFileName))
				File.WriteAllText(m_LogFileName, "");
		}

		/// <summary>
		/// Logs the alarms that the unit's status has and OldStatus had not, and those it no longer
		/// has; on the first status after connecting, every alarm counts as new.
		/// </summary>
		public static void AddUnitAlarms(MXUnit Unit, MXStatusDataPack OldStatus, bool FirstStatusConnect)
		{
			if (!MXWatcherConfigGetter.GetConfig().LogErrors)
				return;
			StringCollection Now = AlarmsOf(Unit.SaveToStatusDataPack());
			StringCollection Before = FirstStatusConnect ? new StringCollection() : AlarmsOf(OldStatus);
			lock (m_Lock)
			{
				using (StreamWriter Writer = File.AppendText(m_LogFileName))
				{
					if (Unit.SaveToStatusDataPack() == null)
						Writer.WriteLine(Unit.IP + "\t" + DateTime.Now + "\tThe unit does not answer");
					foreach (string Alarm in Now)
						if (!Before.Contains(Alarm))
							Writer.WriteLine(Unit.IP + "\t" + DateTime.Now + "\t" + Alarm);
					foreach (string Alarm in Before)
						if (!Now.Contains(Alarm))
							Writer.WriteLine(Unit.IP + "\t" + DateTime.Now + "\tCleared: " + Alarm);
				}
			}
		}

		private static StringCollection AlarmsOf(MXStatusDataPack Status)
		{
			StringCollection Alarms = new StringCollection();
			if (Status == null)
				return Alarms;
			if (Status.GenAlarms != null)
				foreach (string Alarm in Status.GenAlarms)
					Alarms.Add(Alarm);
			if (Status.DecAlarms != null)
				for (int i = 0; i < Status.DecAlarms.Length; i++)
					if (Status.DecAlarms[i] != null)
						foreach (string Alarm in Status.DecAlarms[i])
							Alarms.Add("Decoder " + (i + 1) + ": " + Alarm);
			return Alarms;
		}

		/// <summary>
		/// The logged lines of one unit, as time and alarm.
		/// </summary>
		public static StringCollection GetUnitAlarms(MXUnit Unit)
		{
			StringCollection Alarms = new StringCollection();
			lock (m_Lock)
			{
				foreach (string Line in File.ReadAllLines(m_LogFileName))
				{
					string[] Fields = Line.Split('\t');
					if (Fields.Length == 3 && Fields[0] == Unit.IP)
						Alarms.Add(Fields[1] + "  " + Fields[2]);
				}
			}
			return Alarms;
		}

		public static void ClearLog()
		{
			lock (m_Lock)
				File.WriteAllText(m_LogFileName, "");
		}
	}
}
