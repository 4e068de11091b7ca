using MXMessageClasses;
using MXMessageClasses.DataPacks;

namespace MXFramework
{
	/// <summary>
	/// One decoder of a unit: its info and output, its alarms, the video, audio, display and BISS
	/// settings of an MX1_2 decoder, and the services it can decode.
	/// </summary>
	public class MXDecoder
	{
		private string m_Alias;
		private MXDecoderInfoDataPack m_DecoderInfo;
		private MXDecoderOutput m_DecoderOutput;
		private string[] m_Alarms;
		private MX1_2_VideoDataPack m_VideoData = new MX1_2_VideoDataPack();
		private MX1_2_AudioDataPack[] m_AudioData = new MX1_2_AudioDataPack[] { new MX1_2_AudioDataPack(), new MX1_2_AudioDataPack() };
		private MX1_2_DisplayDataPack m_DisplayData = new MX1_2_DisplayDataPack();
		private MX1_2_BISSDataPack m_BISSData = new MX1_2_BISSDataPack();
		private MXServiceCollection m_DecoderServices = new MXServiceCollection();

		public MXDecoder(string Alias)
		{
			m_Alias = Alias;
		}

		public string Alias
		{
			get { return m_Alias; }
		}

		public MXDecoderInfoDataPack DecoderInfo
		{
			get { return m_DecoderInfo; }
			set { m_DecoderInfo = value; }
		}

		public MXDecoderOutput DecoderOutput
		{
			get { return m_DecoderOutput; }
			set { m_DecoderOutput = value; }
		}

		public string[] Alarms
		{
			get { return m_Alarms; }
			set { m_Alarms = value; }
		}

		public MX1_2_VideoDataPack VideoData
		{
			get { return m_VideoData; }
			set { m_VideoData = value; }
		}

		/// <summary>
		/// The two audios of the decoder.
		/// </summary>
		public MX1_2_AudioDataPack[] AudioData
		{
			get { return m_AudioData; }
		}

		public MX1_2_DisplayDataPack DisplayData
		{
			get { return m_DisplayData; }
			set { m_DisplayData = value; }
		}

		public MX1_2_BISSDataPack BISSData
		{
			get { return m_BISSData; }
			set { m_BISSData = value; }
		}

		public MXServiceCollection DecoderServices
		{
			get { return m_DecoderServices; }
			set { m_DecoderServices = value; }
		}
	}
}
