/*
 * Shared names, fonts and colors for decoder display labels, held as static readonly fields so
 * each is created once, when the type is first used, and is then read by any caller.
 */
using System.Drawing;


namespace MXWatcher
{
	public class UIConsts
	{
		/// <summary>
		/// The class has only static members; this constructor does nothing.
		/// </summary>
		public UIConsts()
		{
		}

		// Names
		public static readonly string DecoderLabelNameText = "NameLabel";
		public static readonly string DecoderLabelServiceNameText = "ServiceNameLabel";
		public static readonly string DecoderLabelServiceProviderText = "ServiceProviderLabel";
		public static readonly string DecoderLabelServiceIDText = "ServiceIDLabel";
		public static readonly string DecoderLabelAudioPIDText = "AudioPIDLabel";
		public static readonly string DecoderLabelVideoPIDText = "VideoPIDLabel";

		// Fonts
		public static readonly Font DecoderNameFont = new Font("Microsoft Sans Serif", 20, FontStyle.Underline);
		/// <summary>
		/// Every user of these fields shares the same Font instances, so disposing one would break
		/// all later uses.
		/// </summary>
		public static readonly Font DecoderServiceNameFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
		public static readonly Font DecoderServiceProviderFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
		public static readonly Font DecoderAlarmsFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

		// Colors
		public static readonly Color SelectedDecoderNameColor = Color.Blue;
		/// <summary>
		/// Blue marks the selected decoder's name; black is the default here.
		/// </summary>
		public static readonly Color DecoderNameFontColor = Color.Black;
		public static readonly Color DecoderServiceNameFontColor = Color.Black;
		public static readonly Color DecoderServiceProviderFontColor = Color.Black;
		public static readonly Color DecoderAlarmsFontColor = Color.Red;
	}
}
