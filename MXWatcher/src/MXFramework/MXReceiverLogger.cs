/*
 * Appends one timestamped signal-to-noise line per call to a text file chosen by unit name, QPSK
 * number and today's date, in the current directory. A static lock serializes calls, and the
 * shared static stream is disposed if still set, reopened in append mode and closed after each
 * write. A null data pack writes nothing.
 */
using System;
using System.IO;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXFramework
{
	public class MXReceiverLogger
	{
		static private object locker = new object();
		private static FileStream TextFile;

		static private string DateToString(DateTime CurrentDate)
		{
			string stReturn;

			// The parts are not zero padded, so the name changes once a day.
			stReturn = CurrentDate.Day.ToString() + "." + CurrentDate.Month.ToString() + "." + CurrentDate.Year.ToString();

			return(stReturn);
		}

		public static void AddReceiverLog(string UnitName,int QPSKNum,MX1_2_ReceiverDataPack DataPack)
		{
			lock (locker)
			{
				if (DataPack != null)
				{
					if (TextFile != null) TextFile.Dispose();

					// For unit "A" and QPSK 2, this yields A_QPSK2_ followed by the day.month.year
					// string and ".txt".
					TextFile = new FileStream(Directory.GetCurrentDirectory() + "\\" + UnitName + "_QPSK" + QPSKNum.ToString() + "_" + DateToString(DateTime.Today) + ".txt",FileMode.Append);
					string stToWrite;

					// In sync, the S2N value is written minus 7.0 dB; otherwise a "??.?"
					// placeholder is written.
					if (DataPack.InputSyncStatus)
					//If you schange the lenght of this string from the XX.X please make coresponding changes on the C# code
					stToWrite = DateTime.Now.ToLongTimeString() + " : " + (DataPack.Parameters.QpskGetParams.S2N - 7.0f).ToString() + " dB" + '\r' + '\n';
					else
						stToWrite = DateTime.Now.ToLongTimeString() + " : ??.? dB" + '\r' + '\n';


					TextFile.Write(MXMessageBase.StringToByteArray(stToWrite),0,stToWrite.Length);
					TextFile.Close();
				}
			}
		}
	}
}
