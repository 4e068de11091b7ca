/*
 * A dialog that reads and sets the two audios of one MX1_2 decoder. Choosing an audio or pressing
 * Reload sends AudioMX1_2_RequestMessage, stores the reply's pack in
 * m_Unit.Decoders[m_DecoderId].AudioData and shows it. Set starts from that stored pack, overlays
 * the editable fields and sends AudioMX1_2_CommandMessage. A failed send in either direction goes
 * to the connection loss handler.
 */
using System;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Shows the two audios of one MX1_2 decoder as the unit measures them, and sets the mute,
	/// attenuation, preferred PID, digital output, language priorities and STC offset of each.
	/// </summary>
	public class MX1_2_AudioInfoForm : System.Windows.Forms.Form
	{
		private MXUnit m_Unit;
		private IConnectionLossHandler m_ConnectionLossHandler;
		private byte m_DecoderId;
		private Stimulsoft.Controls.StiComboBox AudioComboBox;
		private Stimulsoft.Controls.StiCheckBox MuteCheckBox;
		private Stimulsoft.Controls.StiTextBox AttenuationTextBox;
		private Stimulsoft.Controls.StiTextBox PreferredPidTextBox;
		private Stimulsoft.Controls.StiCheckBox PassThroughCheckBox;
		private Stimulsoft.Controls.StiTextBox LanguagesTextBox;
		private Stimulsoft.Controls.StiTextBox StcOffsetTextBox;
		private System.Windows.Forms.Label InfoLabel;
		private Stimulsoft.Controls.StiButton ReloadButton;
		private Stimulsoft.Controls.StiButton SetButton;
		private Stimulsoft.Controls.StiButton OKButton;

		public MX1_2_AudioInfoForm(MXUnit Unit, IConnectionLossHandler ConnectionLossHandler, byte DecoderId)
		{
			InitializeComponent();
			m_Unit = Unit;
			m_ConnectionLossHandler = ConnectionLossHandler;
			m_DecoderId = DecoderId;
			this.Text = "Decoder #" + (DecoderId + 1) + " Audio";
			// This comes after m_Unit and m_DecoderId are set, because SelectedIndexChanged is
			// wired to ReloadButton_Click and that handler reads both fields.
			AudioComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Rows are 28 pixels apart, with each field two pixels above its label. For example, row 6
		/// puts its label at y 182 and its field at y 180, above InfoLabel at y 208.
		/// </summary>
		private Label AddRow(string Text, Control Field, int Row)
		{
			Label RowLabel = new Label();
			RowLabel.Location = new System.Drawing.Point(8, 14 + 28 * Row);
			RowLabel.Size = new System.Drawing.Size(112, 16);
			RowLabel.Text = Text;
			Field.Location = new System.Drawing.Point(128, 12 + 28 * Row);
			Field.Size = new System.Drawing.Size(152, 20);
			this.Controls.Add(RowLabel);
			this.Controls.Add(Field);
			return RowLabel;
		}

		private void InitializeComponent()
		{
			this.AudioComboBox = new Stimulsoft.Controls.StiComboBox();
			this.MuteCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.AttenuationTextBox = new Stimulsoft.Controls.StiTextBox();
			this.PreferredPidTextBox = new Stimulsoft.Controls.StiTextBox();
			this.PassThroughCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.LanguagesTextBox = new Stimulsoft.Controls.StiTextBox();
			this.StcOffsetTextBox = new Stimulsoft.Controls.StiTextBox();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.ReloadButton = new Stimulsoft.Controls.StiButton();
			this.SetButton = new Stimulsoft.Controls.StiButton();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.AudioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AudioComboBox.Items.AddRange(new object[] { "Audio 1", "Audio 2" });
			this.AudioComboBox.SelectedIndexChanged += new System.EventHandler(this.ReloadButton_Click);
			AddRow("Audio:", this.AudioComboBox, 0);
			AddRow("Mute:", this.MuteCheckBox, 1);
			AddRow("Attenuation [dB]:", this.AttenuationTextBox, 2);
			AddRow("Preferred PID:", this.PreferredPidTextBox, 3);
			AddRow("Digital Pass Through:", this.PassThroughCheckBox, 4);
			AddRow("Languages:", this.LanguagesTextBox, 5);
			AddRow("STC Offset:", this.StcOffsetTextBox, 6);
			this.InfoLabel.Location = new System.Drawing.Point(8, 208);
			this.InfoLabel.Size = new System.Drawing.Size(272, 64);
			this.ReloadButton.Location = new System.Drawing.Point(8, 280);
			this.ReloadButton.Size = new System.Drawing.Size(64, 24);
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			this.SetButton.Location = new System.Drawing.Point(80, 280);
			this.SetButton.Size = new System.Drawing.Size(64, 24);
			this.SetButton.Text = "Set";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			this.OKButton.Location = new System.Drawing.Point(216, 280);
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.ClientSize = new System.Drawing.Size(288, 312);
			this.Controls.AddRange(new Control[] { this.InfoLabel, this.ReloadButton, this.SetButton, this.OKButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MX1_2_AudioInfoForm";
		}

		/// <summary>
		/// The selected index, 0 or 1, picks the audio in the unit's stored data.
		/// </summary>
		private MX1_2_AudioDataPack CurrentAudio
		{
			get { return m_Unit.Decoders[m_DecoderId].AudioData[AudioComboBox.SelectedIndex]; }
		}

		private void ProjectAudioToUI(MX1_2_AudioDataPack DataPack)
		{
			MuteCheckBox.Checked = DataPack.Mute;
			AttenuationTextBox.Text = DataPack.AudioAttenuation.ToString();
			// The PID is shown in hex or decimal, as the config chooses; SetButton_Click parses it
			// back through the same config.
			PreferredPidTextBox.Text = MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(DataPack.PrefferedPid);
			PassThroughCheckBox.Checked = DataPack.AudDigOut == MX1_2_Digital_Audio_out.GUI_AUDIO_DIG_OUT_PASSTHRU;
			// Zero chars from the four-byte padding are removed, so the slots "eng", "fr" and two
			// empty ones show as "eng,fr,,".
			LanguagesTextBox.Text = String.Join(",", DataPack.LanguagePrio).Replace("\0", "");
			StcOffsetTextBox.Text = DataPack.StcOffset.ToString();
			// These values come only from the unit's reply; they are shown and never sent.
			InfoLabel.Text = "Stream: " + MXAudioStreamContentConvertor.MXAudioStreamContentToString(DataPack.StreamContent) +
				"\nData Rate: " + DataPack.DataRate + "   Sampling: " + DataPack.SamplingFrequency +
				"\nChannels: " + DataPack.NumberOfChannels + " (Front " + DataPack.NumberOfFrontChannels +
				", Rear " + DataPack.NumberOfRearChannels + ", LFE " + DataPack.NumberOfLFEChannels + ")";
		}

		public void ReloadButton_Click(object sender, System.EventArgs e)
		{
			AudioMX1_2_RequestMessage RequestMessage = new AudioMX1_2_RequestMessage();
			RequestMessage.DataPack.DecoderId = m_DecoderId;
			RequestMessage.DataPack.AudioId = (byte)AudioComboBox.SelectedIndex;
			if (!m_Unit.Communicator.SendMXMessage(RequestMessage, m_Unit.Alias, false))
				m_ConnectionLossHandler.HandleConnectionLoss();
			else
			{
				// The reply's pack replaces the stored one only when SendMXMessage returns true,
				// so CurrentAudio then sees it.
				m_Unit.Decoders[m_DecoderId].AudioData[AudioComboBox.SelectedIndex] = RequestMessage.DataPack;
				ProjectAudioToUI(RequestMessage.DataPack);
			}
		}

		/// <summary>
		/// Convert.ToByte throws on a value that is not a number from 0 to 255, before anything is
		/// sent.
		/// </summary>
		private void SetButton_Click(object sender, System.EventArgs e)
		{
			AudioMX1_2_CommandMessage CmdMessage = new AudioMX1_2_CommandMessage();
			// Fields that have no control here, such as AudioClipping, keep the values last read
			// from the unit.
			CmdMessage.DataPack = CurrentAudio;
			CmdMessage.DataPack.DecoderId = m_DecoderId;
			CmdMessage.DataPack.AudioId = (byte)AudioComboBox.SelectedIndex;
			CmdMessage.DataPack.Mute = MuteCheckBox.Checked;
			// If a conversion throws, the fields assigned before it have already been written into
			// the pack.
			CmdMessage.DataPack.AudioAttenuation = Convert.ToByte(AttenuationTextBox.Text);
			CmdMessage.DataPack.PrefferedPid = MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt(PreferredPidTextBox.Text);
			CmdMessage.DataPack.AudDigOut = PassThroughCheckBox.Checked ? MX1_2_Digital_Audio_out.GUI_AUDIO_DIG_OUT_PASSTHRU : MX1_2_Digital_Audio_out.GUI_AUDIO_DIG_OUT_PCM;
			// Entries are matched to slots in order and trimmed. Unused slots get "", and entries
			// beyond the slot count are dropped. For example, "eng, fre" with four slots gives
			// "eng", "fre", "", "".
			string[] Languages = LanguagesTextBox.Text.Split(',');
			for (int i = 0; i < CmdMessage.DataPack.LanguagePrio.Length; i++)
				CmdMessage.DataPack.LanguagePrio[i] = i < Languages.Length ? Languages[i].Trim() : "";
			CmdMessage.DataPack.StcOffset = Convert.ToByte(StcOffsetTextBox.Text);
			if (!m_Unit.Communicator.SendMXMessage(CmdMessage, m_Unit.Alias, false))
				m_ConnectionLossHandler.HandleConnectionLoss();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Hide keeps the form object and its fields, so the same instance can be shown again.
			this.Hide();
		}
	}
}
