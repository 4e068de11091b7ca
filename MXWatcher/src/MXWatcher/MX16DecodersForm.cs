/*
 * Shows and edits the decoders of one MX4_16 unit as a grid of panels in four layouts: normal,
 * quad, 10-channel mosaic and 16-channel mosaic. The current layout is held in m_MX16Mode, which
 * SwitchToMode and the radio-button handlers set. It decides how a panel index from
 * DecodersComponent maps to a decoder index when projecting, saving and sending. Values flow from
 * the unit's data packs into the controls through the Project...ToUI methods, and back into pack
 * copies through the SaveUITo... methods before command messages go out through the unit's
 * Communicator. Every failed send marks the unit not connected and calls the connection-loss
 * handler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClasses;

namespace MXWatcher
{
	/// <summary>
	/// Construct it with a non-null unit: the constructor and the Unit setter read the unit's data
	/// packs at once, and most handlers dereference Unit without a check.
	/// </summary>
	public class MX16DecodersForm : System.Windows.Forms.UserControl, IMXUnitControl, IMX16Form, IUITab
	{
		/// <summary>
		/// Source of the decoder, output, status, config and MCD packs that feed every projection;
		/// set through the Unit property, whose setter also redraws the panels.
		/// </summary>
		private MXUnit m_Unit;
		/// <summary>
		/// Called after a failed send, right after the unit is marked not connected.
		/// </summary>
		private IConnectionLossHandler m_ConnectionLossHandler;
		/// <summary>
		/// Current layout; starts in normal mode and decides how panel indices map to decoder
		/// indices throughout the control.
		/// </summary>
		private MX16Mode m_MX16Mode = MX16Mode.InNormalMode;
		/// <summary>
		/// Gates the resend of the unit's decoder and output packs in SwitchToNormalMode and
		/// SwitchToQuadMode; starts false.
		/// </summary>
		private bool m_NeedToResendLastDataPacks = false;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel MainDecoderInfoPanel;
		private System.Windows.Forms.Panel DecoderInfoPanel;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label VolumeLabel;
		/// <summary>
		/// Range 0 to 64 is set in InitializeComponent, and the slider position is the inverse of
		/// the stored volume.
		/// </summary>
		private System.Windows.Forms.TrackBar VolumeTrackBar;
		private System.Windows.Forms.Label RoundOvertime2Label;
		private System.Windows.Forms.Label RoundOvertime1Label;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Panel grid whose PanelCount, InnerPanelCount and SelectedPanel drive the layout and
		/// decide which decoder the side controls edit.
		/// </summary>
		private PanelsComponent.PanelsComponent DecodersComponent;
		private Stimulsoft.Controls.StiButton ResetChan;
		private Stimulsoft.Controls.StiButton DecodersApplyConfiguration;
		private Stimulsoft.Controls.StiCheckBox TestSignalCheckBox;
		private Stimulsoft.Controls.StiGroupBox TimingFiltersGroupBox;
		private Stimulsoft.Controls.StiCheckBox VideoPts;
		private Stimulsoft.Controls.StiCheckBox AudioPts;
		private Stimulsoft.Controls.StiCheckBox PCR;
		private Stimulsoft.Controls.StiGroupBox TTXGroupBox;
		private Stimulsoft.Controls.StiCheckBox TTXOn;
		private Stimulsoft.Controls.StiTextBox TTXPid;
		private Stimulsoft.Controls.StiGroupBox CCGroupBox;
		private Stimulsoft.Controls.StiRadioButton CCOffRadioBtn;
		private Stimulsoft.Controls.StiRadioButton CCOnRadioBtn;
		private Stimulsoft.Controls.StiComboBox CCComboBox;
		private Stimulsoft.Controls.StiCheckBox MuteCheckBox;
		/// <summary>
		/// Item order ASI1, ASI2, QPSK/QAM, CAM1, CAM2 must match the input mapping in
		/// ProjectPartialDecoderDataPackToUI and SaveUIToDecoderDataPack.
		/// </summary>
		private Stimulsoft.Controls.StiComboBox InputComboBox;
		/// <summary>
		/// The two overtime boxes are enabled only in 10-channel mode, the only mode in which
		/// SaveUIToOutputDataPack reads them.
		/// </summary>
		private Stimulsoft.Controls.StiTextBox RoundOvertime1TextBox;
		private Stimulsoft.Controls.StiTextBox RoundOvertime2TextBox;
		/// <summary>
		/// Items are PAL then NTSC; some methods compare its Text with those strings and others
		/// compare its SelectedIndex with 0, so the item order and spelling must stay.
		/// </summary>
		private Stimulsoft.Controls.StiComboBox ModeComboBox;
		private Stimulsoft.Controls.StiGroupBox QuadGroupBox;
		/// <summary>
		/// These four buttons hold the layout choice that SaveUIMXModeToOutputDataPack turns into a
		/// screen type.
		/// </summary>
		private Stimulsoft.Controls.StiRadioButton RegularRadioBtn;
		private Stimulsoft.Controls.StiRadioButton QuadRadioButton;
		private Stimulsoft.Controls.StiRadioButton Mosaic10RadioBtn;
		private Stimulsoft.Controls.StiRadioButton Mosaic16RadioButton;
		/// <summary>
		/// Returned by GetFormType; it starts as the unknown form type.
		/// </summary>
		private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_UnknownFormType;

		/// <summary>
		/// Locks the input combo only for panel 3, when the config card type converts to an integer
		/// above 200 and the MCD pack has MCDMode set. Every other case enables the combo again, so
		/// calling this after each selection clears a lock left by an earlier panel.
		/// </summary>
		private void
		DisableMCDInput(
			MXConfigDataPack ConfigToProject,
			MX4_16_MCDDataPack MCDToProject,
			int PanelNumber
			)
		{
			// The nested ifs short-circuit: for any panel other than 3 neither the card type nor
			// the MCD pack is read.
			if (PanelNumber == 3)
				if (MXCardTypeConvertor.MXCardTypeToInt(ConfigToProject.CardType) > 200)
					if (MCDToProject.MCDMode)
					{
						this.InputComboBox.Enabled = false;
						return;
					}
			this.InputComboBox.Enabled = true;
		}

		/// <summary>
		/// Turns on the per-decoder controls; the input combo and the Apply button are left alone,
		/// since DisableMCDInput governs the combo.
		/// </summary>
		private void
		EnableDecoderInfoPanel()
		{
			this.VolumeLabel.Enabled = true;
			this.VolumeTrackBar.Enabled = true;
			this.MuteCheckBox.Enabled = true;
			this.CCGroupBox.Enabled = true;
			this.TestSignalCheckBox.Enabled = true;
			this.ResetChan.Enabled = true;
			this.TimingFiltersGroupBox.Enabled = true;
			this.TTXGroupBox.Enabled = true;
			this.CCGroupBox.Enabled = true;
		}

		/// <summary>
		/// Used when the pressed panel is a mosaic sub-channel rather than a real decoder, so only
		/// the input combo and Apply stay usable.
		/// </summary>
		private void
		DisableDecoderInfoPanel()
		{
			this.VolumeLabel.Enabled = false;
			this.VolumeTrackBar.Enabled = false;
			this.MuteCheckBox.Enabled = false;
			this.CCGroupBox.Enabled = false;
			this.TestSignalCheckBox.Enabled = false;
			this.ResetChan.Enabled = false;
			this.TimingFiltersGroupBox.Enabled = false;
			this.TTXGroupBox.Enabled = false;
			this.CCGroupBox.Enabled = false;
		}

		/// <summary>
		/// Colours the chosen panel's name label and resets the others, over as many panels as the
		/// unit has decoders. Panels without a label carrying the name tag are skipped, and an
		/// index of -1 leaves every label in the normal colour.
		/// </summary>
		private void
		WriteNormalSelectedPanel(
			int PanelNum
			)
		{
			for (int i = 0; i < this.Unit.Decoders.Count; i++)
			{
				Label labelToWrite = 
					DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);
				if (labelToWrite != null)
				{
					if (i == PanelNum)
						labelToWrite.ForeColor = UIConsts.SelectedDecoderNameColor;
					else
						labelToWrite.ForeColor = UIConsts.DecoderNameFontColor;
				}
			}
		}

		/// <summary>
		/// Same highlighting over a fixed 10 panels for the 10-channel mosaic, where indices 8 and
		/// 9 carry the labels of the two inner panels.
		/// </summary>
		private void
		Write10ChSelectedPanel(
			int PanelNum
			)
		{
			for (int i = 0; i < 10; i++)
			{
				Label labelToWrite =
					DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);
				if (labelToWrite != null)
				{
					if (i == PanelNum)
						labelToWrite.ForeColor = UIConsts.SelectedDecoderNameColor;
					else
						labelToWrite.ForeColor = UIConsts.DecoderNameFontColor;
				}
			}			
		}

		/// <summary>
		/// Same highlighting over a fixed 16 panels for the 16-channel mosaic.
		/// </summary>
		private void
		Write16ChSelectedPanel(int PanelNum)
		{
			for (int i = 0; i < 16; i++)
			{
				Label labelToWrite = 
					DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);
				if (labelToWrite != null)
				{
					if (i == PanelNum)
						labelToWrite.ForeColor = UIConsts.SelectedDecoderNameColor;
					else
						labelToWrite.ForeColor = UIConsts.DecoderNameFontColor;
				}
			}
		}

		private MXMosaicPids[] m_MosaicPids = new MXMosaicPids[16];

		/// <summary>
		/// Projects the settings behind a pressed panel into the side controls and highlights it.
		/// In normal and quad modes the panel index is the decoder index. In 10-channel mode panels
		/// 8 and 9 map to decoders 1 and 2 and stay editable, while mosaic panels take their input
		/// and timing values from decoder 0 or 3 and the info panel is disabled. In 16-channel mode
		/// panel p reads decoder p % 4, also with the info panel disabled.
		/// </summary>
		private void
		PanelPressed(
			int PanelIndex
			)
		{
			// Shown first, because ProjectEntireDecoderDataPackToUI hides it after each rebuild in
			// normal and quad modes.
			this.DecoderInfoPanel.Visible = true; 
			switch (m_MX16Mode)
			{
				case MX16Mode.InNormalMode:
					EnableDecoderInfoPanel();
					// Values come from the unit's stored packs, not from the controls, so
					// unapplied edits made for the previously selected panel are overwritten.
					ProjectPartialDecoderDataPackToUI
						(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), PanelIndex);
					// The output pack first gets its ScreenType from the checked radio button and
					// the PAL/NTSC text, which picks the branch ProjectOutputDataPackToUI takes.
					ProjectOutputDataPackToUI
						(SaveUIMXModeToOutputDataPack(this.Unit.SaveToOutputDataPack()), PanelIndex);
					WriteNormalSelectedPanel(PanelIndex);
					// Run last, so the input combo's enabled state matches this panel.
					DisableMCDInput(m_Unit.SaveToConfigDataPack(),
						m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, PanelIndex);
					break;	
				// Quad uses the same one-to-one panel-to-decoder mapping as normal mode.
				case MX16Mode.InQuadMode:
					EnableDecoderInfoPanel();
					ProjectPartialDecoderDataPackToUI
						(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), PanelIndex);
					ProjectOutputDataPackToUI
						(SaveUIMXModeToOutputDataPack(this.Unit.SaveToOutputDataPack()), PanelIndex);
					WriteNormalSelectedPanel(PanelIndex);
					DisableMCDInput(m_Unit.SaveToConfigDataPack(),
						m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, PanelIndex);
					break;
				case MX16Mode.In10ChannelsMode:
					// Inner panels subtract 7, so panel 9 projects decoder 2 from both packs.
					if (PanelIndex == 8 || PanelIndex == 9)
					{
						EnableDecoderInfoPanel();
						ProjectPartialDecoderDataPackToUI
							(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), PanelIndex - 7);
						ProjectOutputDataPackToUI
							(SaveUIMXModeToOutputDataPack(this.Unit.SaveToOutputDataPack()), PanelIndex - 7);
						DisableMCDInput(m_Unit.SaveToConfigDataPack(),
							m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, PanelIndex - 7);
					}
					else
					{
						// Even mosaic panels belong to decoder 0 and odd ones to decoder 3,
						// matching the MosaicPids rows 0 and 3 that ProjectOutputDataPackToUI
						// writes into them.
						switch (PanelIndex)
						{
							case 0:case 2:case 4:case 6:
								ProjectPartialDecoderDataPackToUI
									(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 0);
								DisableMCDInput(m_Unit.SaveToConfigDataPack(),
									m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 0);
								break;
							case 1:case 3:case 5:case 7:
								ProjectPartialDecoderDataPackToUI
									(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 3);
								DisableMCDInput(m_Unit.SaveToConfigDataPack(),
									m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 3);
								break;
						}
						// Disabled after projecting, so the sub-channel shows its source decoder's
						// values while the per-decoder controls cannot be edited.
						DisableDecoderInfoPanel();
					}
					// Highlighting uses the raw panel index, not the mapped decoder index.
					Write10ChSelectedPanel(PanelIndex);
					break;
				case MX16Mode.In16ChannelsMode:
					// The grid is 4 panels wide, so the column (index % 4) names the decoder:
					// panels 0, 4, 8 and 12 read decoder 0, and panels 3, 7, 11 and 15 read
					// decoder 3.
					switch (PanelIndex)
					{
						case 0:case 4:case 8:case 12:
							ProjectPartialDecoderDataPackToUI
								(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 0);
							DisableMCDInput
								(m_Unit.SaveToConfigDataPack(),
								m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 0);
							break;
						case 1:case 5:case 9:case 13:
							ProjectPartialDecoderDataPackToUI
								(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 1);
							DisableMCDInput(m_Unit.SaveToConfigDataPack(),
								m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 1);
							break;
						case 2:case 6:case 10:case 14:
							ProjectPartialDecoderDataPackToUI
								(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 2);
							DisableMCDInput(m_Unit.SaveToConfigDataPack(),
								m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 2);
							break;
						case 3:case 7:case 11:case 15:
							ProjectPartialDecoderDataPackToUI
								(this.Unit.SaveToDecoderDataPack(), this.Unit.SaveToOutputDataPack(), 3);
							DisableMCDInput(m_Unit.SaveToConfigDataPack(),
								m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, 3);
							break;
					}
					DisableDecoderInfoPanel();
					Write16ChSelectedPanel(PanelIndex);
					break;
			}
		}

		// Unit Properties
		public virtual MXUnit Unit
		{
			get
			{
				return m_Unit;
			}
			// Assigning rebuilds the panel labels and then adds alarm labels, so the value must be
			// non-null and must already hold its packs.
			set
			{
				m_Unit = value;
				// Decoder labels go first because ProjectEntireDecoderDataPackToUI clears the
				// panels; alarms added before it would be wiped.
				ProjectEntireDecoderDataPackToUI(this.m_Unit.SaveToDecoderDataPack());
				ProjectStatusDataPackToUI(this.m_Unit.SaveToStatusDataPack());
			}
		}

		/// <summary>
		/// Dispatches to the per-mode switch; a value outside the four known modes does nothing.
		/// </summary>
		public void
		SwitchToMode(
			MX16Mode Mode
			)
		{
			switch (Mode)
			{
				case MX16Mode.InNormalMode:
					this.SwitchToNormalMode();
					break;
				case MX16Mode.InQuadMode:
					this.SwitchToQuadMode();
					break;
				case MX16Mode.In10ChannelsMode:
					this.SwitchTo10ChannelsMode();
					break;
				case MX16Mode.In16ChannelsMode:
					this.SwitchTo16ChannelsMode();
					break;
			}
		}

		/// <summary>
		/// Restores a four-panel layout with no inner panels, disables the mosaic overtime fields
		/// and enables the per-decoder controls. It may resend the unit's packs, then rebuilds
		/// labels and alarms.
		/// </summary>
		public void
		SwitchToNormalMode()
		{
			// Mode is set first because both projections at the end do nothing unless the mode is
			// normal or quad.
			this.m_MX16Mode = MX16Mode.InNormalMode;
			this.DecodersComponent.PanelCount = 4;
			this.DecodersComponent.InnerPanelCount = 0;
			this.RoundOvertime1TextBox.Enabled = false;
			this.RoundOvertime2TextBox.Enabled = false;
			this.RoundOvertime1Label.Enabled = false;
			this.RoundOvertime2Label.Enabled = false;
			this.EnableDecoderInfoPanel();
			/// this is done since when we go either to different mode
			/// the different mode may have set the card to one screen type
			/// muliple screen types (non compatible with the current mode) such as
			/// quad/normal, meaning we will be in invalid state since the watcher will show normal
			/// however the card will be in quad mode
			if (this.m_NeedToResendLastDataPacks)
			{
				this.m_NeedToResendLastDataPacks = true;
				MXMessageClasses.DecoderMX4_16_CommandMessage DecoderCommand = 
					new MXMessageClasses.DecoderMX4_16_CommandMessage();
				DecoderCommand.DataPack = this.Unit.SaveToDecoderDataPack();
				// A failed decoder send returns at once, so the output pack is not sent and the
				// panels are not rebuilt.
				if (!this.Unit.Communicator.SendMXMessage(DecoderCommand, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				MXMessageClasses.OutputMXCommandMessage OutputCommand =
					new MXMessageClasses.OutputMXCommandMessage();
				OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
				if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
			}
			ProjectEntireDecoderDataPackToUI(this.Unit.SaveToDecoderDataPack());
			ProjectStatusDataPackToUI(this.Unit.SaveToStatusDataPack());
		}

		/// <summary>
		/// Same steps as SwitchToNormalMode, differing only in the mode stored; the quad look comes
		/// from the output pack's screen type, not from the panel count.
		/// </summary>
		public void
		SwitchToQuadMode()
		{
			this.m_MX16Mode = MX16Mode.InQuadMode;
			this.DecodersComponent.PanelCount = 4;
			this.DecodersComponent.InnerPanelCount = 0;
			this.RoundOvertime1TextBox.Enabled = false;
			this.RoundOvertime2TextBox.Enabled = false;
			this.RoundOvertime1Label.Enabled = false;
			this.RoundOvertime2Label.Enabled = false;
			this.EnableDecoderInfoPanel();
			/// this is done since when we go either to different mode
			/// the different mode may have set the card to one screen type
			/// muliple screen types (non compatible with the current mode) such as
			/// quad/normal, meaning we will be in invalid state since the watcher will show normal
			/// however the card will be in quad mode
			if (this.m_NeedToResendLastDataPacks)
			{
				this.m_NeedToResendLastDataPacks = true;
				MXMessageClasses.DecoderMX4_16_CommandMessage DecoderCommand = 
					new MXMessageClasses.DecoderMX4_16_CommandMessage();
				DecoderCommand.DataPack = this.Unit.SaveToDecoderDataPack();
				if (!this.Unit.Communicator.SendMXMessage(DecoderCommand, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				MXMessageClasses.OutputMXCommandMessage OutputCommand =
					new MXMessageClasses.OutputMXCommandMessage();
				OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
				if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
			}
			ProjectEntireDecoderDataPackToUI(this.Unit.SaveToDecoderDataPack());
			ProjectStatusDataPackToUI(this.Unit.SaveToStatusDataPack());
		}

		/// <summary>
		/// Lays out eight mosaic panels plus two inner panels and names them. Labels are added
		/// without clearing the panels first, and the overtime fields are enabled because only this
		/// mode saves them.
		/// </summary>
		public void
		SwitchTo10ChannelsMode()
		{
			this.m_MX16Mode = MX16Mode.In10ChannelsMode;
			this.DecodersComponent.PanelCount = 8;
			this.DecodersComponent.InnerPanelCount = 2;
			int i = 0;
			// Even panels 0, 2, 4 and 6 become Channel 1 to 4.
			for (int ActualChan = 1; i < 8; i += 2, ActualChan++) // even
			{
				this.DecodersComponent.addLabelToPanel(i,
					new System.Drawing.Point(0, 0),
					"Channel " + ActualChan.ToString(),
					UIConsts.DecoderNameFont,
					UIConsts.DecoderNameFontColor,
					System.Windows.Forms.DockStyle.None,
					UIConsts.DecoderLabelNameText);
			}
			i = 1;
			// Odd panels 1, 3, 5 and 7 become Channel 7 to 10.
			for (int ActualChan = 7; i < 8; i += 2, ActualChan++)
			{
				this.DecodersComponent.addLabelToPanel(i,
					new System.Drawing.Point(0, 0),
					"Channel " + ActualChan.ToString(),
					UIConsts.DecoderNameFont,
					UIConsts.DecoderNameFontColor,
					System.Windows.Forms.DockStyle.None,
					UIConsts.DecoderLabelNameText);
			}
			i = 0;
			// Inner panels 8 and 9 become Channel 5 and 6, so the names run 1 to 10 across the
			// layout.
			for (; i < 2; i++)
			{
				this.DecodersComponent.addLabelToPanel(8 + i,
					new System.Drawing.Point(0, 0),
					"Channel " + (5 + i).ToString(),
					UIConsts.DecoderNameFont,
					UIConsts.DecoderNameFontColor,
					System.Windows.Forms.DockStyle.None,
					UIConsts.DecoderLabelNameText);
			}
			this.RoundOvertime1TextBox.Enabled = true;
			this.RoundOvertime2TextBox.Enabled = true;
			this.RoundOvertime1Label.Enabled = true;
			this.RoundOvertime2Label.Enabled = true;
			this.DecoderInfoPanel.Visible = true;
			// Projects using decoder entry 0. When reached through the Mosaic 10 button, the
			// pack's type becomes Mosaic10ChPAL or Mosaic10ChNTSC, so the mosaic branch fills in
			// the overtimes and the service labels.
			this.ProjectOutputDataPackToUI(SaveUIMXModeToOutputDataPack(this.Unit.SaveToOutputDataPack()), 0);
		}

		/// <summary>
		/// Lays out sixteen panels with no inner panels, names them and projects the mosaic
		/// services. The per-decoder controls are left disabled.
		/// </summary>
		public void
		SwitchTo16ChannelsMode()
		{
			this.m_MX16Mode = MX16Mode.In16ChannelsMode;
			this.DecodersComponent.PanelCount = 16;
			this.DecodersComponent.InnerPanelCount = 0;
			int i, j;
			int ActualChan = 1;
			i = 0;
			// The outer loop picks a column and the inner loop walks down it in steps of 4, so
			// names go column by column: panels 0, 4, 8 and 12 become Channel 1 to 4, panels 1, 5,
			// 9 and 13 become Channel 5 to 8, and panel 15 becomes Channel 16.
			for (; i < 4; i++)
			{
				j = i;
				for (; j < 16; j += 4, ActualChan++)
				{
					this.DecodersComponent.addLabelToPanel(j,
						new System.Drawing.Point(0, 0),
						"Channel " + ActualChan.ToString(),
						UIConsts.DecoderNameFont,
						UIConsts.DecoderNameFontColor,
						System.Windows.Forms.DockStyle.None,
						UIConsts.DecoderLabelNameText);
				}
			}
			this.RoundOvertime1TextBox.Enabled = false;
			this.RoundOvertime2TextBox.Enabled = false;
			this.RoundOvertime1Label.Enabled = false;
			this.RoundOvertime2Label.Enabled = false;
			this.DecoderInfoPanel.Visible = true;
			// The unit's screen type is kept aside because SaveUIMXModeToOutputDataPack assigns
			// ScreenType on the pack it is handed. It is written back to the pack from
			// SaveToOutputDataPack once the projection is done.
			MXScreenType ActualScreenTypeBUGFIX = this.Unit.SaveToOutputDataPack().ScreenType;
			this.ProjectOutputDataPackToUI(SaveUIMXModeToOutputDataPack(this.Unit.SaveToOutputDataPack()), 0);
			this.Unit.SaveToOutputDataPack().ScreenType = ActualScreenTypeBUGFIX;
			this.DisableDecoderInfoPanel();
		}

		/// <summary>
		/// Rebuilds the panel labels from a decoder pack, but only in normal and quad modes; mosaic
		/// modes keep the labels set by their switch methods. Each panel gets the decoder alias at
		/// the top. Below it go the service name, provider and service id at heights 40, 60 and 80,
		/// or only the id at 40 when the service is not found.
		/// </summary>
		public void
		ProjectEntireDecoderDataPackToUI(
			MXMessageClasses.DataPacks.MXDecoderDataPack DecoderToProject
			)
		{
			// A null pack leaves the panels as they are.
			if (DecoderToProject == null)
				return;
			if (this.m_MX16Mode == MX16Mode.InNormalMode || this.m_MX16Mode == MX16Mode.InQuadMode)
			{
				// The panel count follows the pack while the loop follows the unit's decoder list,
				// so both must hold the same number of decoders.
				this.DecodersComponent.PanelCount = DecoderToProject.Decoders.Count;
				this.DecodersComponent.ClearPanels();
				// Hidden until a panel is pressed, since no decoder is selected after a rebuild.
				this.DecoderInfoPanel.Visible = false;
				for (int i = 0; i < this.Unit.Decoders.Count; i++)
				{
					(this.DecodersComponent).addLabelToPanel(i,
						new System.Drawing.Point(0, 0),
						this.Unit.Decoders[i].Alias,
						UIConsts.DecoderNameFont,
						UIConsts.DecoderNameFontColor,
						System.Windows.Forms.DockStyle.None,
						UIConsts.DecoderLabelNameText);

					// The lookup uses the incoming pack's service id as a string, while the
					// Service ID labels read the unit's own DecoderInfo; the two agree when the
					// unit was loaded from the same pack.
					MXService ServiceInfo = this.Unit.Decoders[i].DecoderServices.GetServiceByID(
						(DecoderToProject.Decoders[i] as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid.ToString());
					if (ServiceInfo != null)
					{
						(this.DecodersComponent).addLabelToPanel(i,
							new System.Drawing.Point(0, 40),
							ServiceInfo.ServiceName,
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");

						(this.DecodersComponent).addLabelToPanel(i,
							new System.Drawing.Point(0, 60),
							ServiceInfo.ServiceProviderName,
							UIConsts.DecoderServiceProviderFont,
							UIConsts.DecoderServiceProviderFontColor,
							System.Windows.Forms.DockStyle.None,
							"");

						(this.DecodersComponent).addLabelToPanel(i,
							new System.Drawing.Point(0, 80),
							"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(
							(this.Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");
					}
					else
					{
						(this.DecodersComponent).addLabelToPanel(i,
							new System.Drawing.Point(0, 40),
							"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec
							((this.Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");
					}
				}
			}
		}

		/// <summary>
		/// This projects all the info from an MXDecoderDataPack into the UI.
		/// </summary>
		/// <param name="DecoderToProject">The MXDecoderDataPack to project.</param>
		public void
		ProjectPartialDecoderDataPackToUI(
			MXMessageClasses.DataPacks.MXDecoderDataPack DecoderToProject,
			MXMessageClasses.DataPacks.MXOutputDataPack OutputToProject,
			int OfDecoderIndex
			)
		{
			// Sets only the input, the PAL/NTSC mode and the three timing filters; volume,
			// teletext and caption values come from ProjectOutputDataPackToUI. OfDecoderIndex must
			// be valid for both packs, and -1, meaning no selection, is ignored.
			if (DecoderToProject == null)
				return;
			if (OfDecoderIndex == -1)
				return;
			// The enum maps onto the combo order set in InitializeComponent; an input outside
			// these five leaves the previous selection.
			switch ((DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).Input)
			{
				case MXDecoderInputType.IN1:
					InputComboBox.SelectedIndex = 0;
					break;
				case MXDecoderInputType.IN2:
					InputComboBox.SelectedIndex = 1;
					break;
				case MXDecoderInputType.LNB:
					InputComboBox.SelectedIndex = 2;
					break;
				case MXDecoderInputType.CAM1:
					InputComboBox.SelectedIndex = 3;
					break;
				case MXDecoderInputType.CAM2:
					InputComboBox.SelectedIndex = 4;
					break;
			}
			// Index 0 is PAL and 1 is NTSC. Setting SelectedIndex also runs
			// ModeComboBox_SelectedIndexChanged, which swaps the teletext and caption groups in
			// normal and quad modes.
			if (OutputToProject.DecoderOutput[OfDecoderIndex].PalOrNTSC == MXPalNTSCType.PAL)
				ModeComboBox.SelectedIndex = 0;
			else
				ModeComboBox.SelectedIndex = 1;
			VideoPts.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).VideoPts;
			AudioPts.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).AudioPts;
			PCR.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).PCR;
		}

		/// <summary>
		/// Fills the side controls from one decoder's output entry, choosing a branch by the pack's
		/// screen type. Normal and quad show volume, mute, mode and teletext or captions, plus the
		/// test signal for normal only. The 10-channel mosaic writes the overtimes and the service
		/// labels of every panel, and the 16-channel mosaic rewrites all names and service labels.
		/// </summary>
		public void
		ProjectOutputDataPackToUI(
			MXMessageClasses.DataPacks.MXOutputDataPack OutputToProject,
			int OfDecoderIndex
			)
		{
			if (OutputToProject == null)
				return;
			if (OutputToProject.ScreenType == MXScreenType.Normal)
			{
				// The slider is the inverse of the stored volume: a stored 0 puts it at 64 and a
				// stored 64 at 0. A stored value above 64 gives a negative position, which
				// TrackBar refuses with ArgumentOutOfRangeException.
				VolumeTrackBar.Value = 64 - (int)OutputToProject.DecoderOutput[OfDecoderIndex].Volume;
				MuteCheckBox.Checked = OutputToProject.DecoderOutput[OfDecoderIndex].Mute;
				if (OutputToProject.DecoderOutput[OfDecoderIndex].PalOrNTSC == MXPalNTSCType.PAL)
					ModeComboBox.SelectedIndex = 0;
				else
					ModeComboBox.SelectedIndex = 1;
				// The standard picks which subtitle group is shown: teletext for PAL, closed
				// captions for NTSC.
				if (ModeComboBox.SelectedIndex == 0)
				{
					TTXGroupBox.Visible = true;
					CCGroupBox.Visible = false;
					TTXPid.Text = OutputToProject.DecoderOutput[OfDecoderIndex].TTXId.ToString();
					if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.TTXON)
					{
						TTXOn.Checked = true;
						TTXPid.Enabled = true;
					}
					else
					{
						TTXOn.Checked = false;
						TTXPid.Enabled = false;
					}
				}
				else
				{
					TTXGroupBox.Visible = false;
					CCGroupBox.Visible = true;
					// Any TTXCC other than CCOFF counts as captions on; ATSC selects the first
					// entry and every other value the second (DVS157).
					if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.CCOFF)
						CCOffRadioBtn.Checked = true;
					else
					{
						CCOnRadioBtn.Checked = true;
						if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.ATSC)
							CCComboBox.SelectedIndex = 0;
						else
							CCComboBox.SelectedIndex = 1;
					}		
				}
				TestSignalCheckBox.Checked = OutputToProject.DecoderOutput[OfDecoderIndex].TestSignal;
			}

			else if ((OutputToProject.ScreenType == MXScreenType.QuadPAL) || (OutputToProject.ScreenType == MXScreenType.QuadNTSC))
			{
				VolumeTrackBar.Value = 64 - (int)OutputToProject.DecoderOutput[OfDecoderIndex].Volume;
				MuteCheckBox.Checked = OutputToProject.DecoderOutput[OfDecoderIndex].Mute;
				if (OutputToProject.DecoderOutput[OfDecoderIndex].PalOrNTSC == MXPalNTSCType.PAL)
					ModeComboBox.SelectedIndex = 0;
				else
					ModeComboBox.SelectedIndex = 1;
				if (ModeComboBox.SelectedIndex == 0)
				{
					TTXGroupBox.Visible = true;
					CCGroupBox.Visible = false;
					TTXPid.Text = OutputToProject.DecoderOutput[OfDecoderIndex].TTXId.ToString();
					if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.TTXON)
					{
						TTXOn.Checked = true;
						TTXPid.Enabled = true;
					}
					else
					{
						TTXOn.Checked = false;
						TTXPid.Enabled = false;
					}
				}
				else
				{
					TTXGroupBox.Visible = false;
					CCGroupBox.Visible = true;
					if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.CCOFF)
						CCOffRadioBtn.Checked = true;
					else
					{
						CCOnRadioBtn.Checked = true;
						if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.ATSC)
							CCComboBox.SelectedIndex = 0;
						else
							CCComboBox.SelectedIndex = 1;
					}		
				}
				// For quad screens the final PAL/NTSC selection follows the screen type itself,
				// overriding what the decoder entry's PalOrNTSC set above.
				if (OutputToProject.ScreenType == MXScreenType.QuadPAL)
					ModeComboBox.SelectedIndex = 0;
				else
					ModeComboBox.SelectedIndex = 1;
			}
			
			else if ((OutputToProject.ScreenType == MXScreenType.Mosaic10ChPAL) ||
				(OutputToProject.ScreenType == MXScreenType.Mosaic10ChNTSC))
			{
				// Overtimes are shown as plain numbers; SaveUIToOutputDataPack parses them back as
				// 16-bit values.
				this.RoundOvertime1TextBox.Text = OutputToProject.Mosaic10RndOverTime1.ToString();
				this.RoundOvertime2TextBox.Text = OutputToProject.Mosaic10RndOverTime2.ToString();
				if (OutputToProject.ScreenType == MXScreenType.Mosaic10ChPAL)
					this.ModeComboBox.SelectedIndex = 0;
				else
					ModeComboBox.SelectedIndex = 1;
				// writing first pid
				int CountChannel = 0;
				// For j = 0 to 3, panel 2j shows MosaicPids[0, j] and panel 2j+1 shows
				// MosaicPids[3, j]. This is the same even/odd split PanelPressed uses for decoders
				// 0 and 3.
				int j = 0;
				for (; CountChannel < 8;CountChannel += 2, j++)
				{
					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 40),
						"Service Name: " + OutputToProject.MosaicPids[0, j].ServiceName,
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");

					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 60),
						"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[0, j].ServicePID),
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");

					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 80),
						"Video PID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[0, j].PID),
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");
				}
				
				// Second pass over the odd panels, so for example panel 5 shows MosaicPids[3, 2].
				CountChannel = 1; j = 0;
				for (; CountChannel < 8; CountChannel += 2, j++)
				{
					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 40),
						"Service Name: " + OutputToProject.MosaicPids[3, j].ServiceName,
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");

					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 60),
						"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[3, j].ServicePID),
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");

					(this.DecodersComponent).addLabelToPanel(CountChannel,
						new System.Drawing.Point(0, 80),
						"Video PID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[3, j].PID),
						UIConsts.DecoderServiceNameFont,
						UIConsts.DecoderServiceNameFontColor,
						System.Windows.Forms.DockStyle.None,
						"");
				}

				// get the service names for the two real chans
				for (CountChannel = 0; CountChannel < 2 ; CountChannel++)
				{
					// Inner panels 8 and 9 show the real decoders 1 and 2 (CountChannel + 1),
					// looked up as in ProjectEntireDecoderDataPackToUI.
					MXService ServiceInfo = this.Unit.Decoders[CountChannel + 1].DecoderServices.GetServiceByID(
						(this.Unit.Decoders[CountChannel + 1].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid.ToString());
					if (ServiceInfo != null)
					{
						(this.DecodersComponent).addLabelToPanel(CountChannel + 8,
							new System.Drawing.Point(0, 40),
							ServiceInfo.ServiceName,
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");

						(this.DecodersComponent).addLabelToPanel(CountChannel + 8,
							new System.Drawing.Point(0, 60),
							ServiceInfo.ServiceProviderName,
							UIConsts.DecoderServiceProviderFont,
							UIConsts.DecoderServiceProviderFontColor,
							System.Windows.Forms.DockStyle.None,
							"");
					}
					else
					{
						(this.DecodersComponent).addLabelToPanel(CountChannel + 8,
							new System.Drawing.Point(0, 40),
							"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec
							((this.Unit.Decoders[CountChannel + 1].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");
					}
				}
				// Teletext or caption values are shown only when an inner panel is selected. The
				// OfDecoderIndex argument is then replaced by the mapped decoder index, so panel 8
				// gives 1.
				if (this.DecodersComponent.SelectedPanel == 8 || this.DecodersComponent.SelectedPanel == 9)
				{
					OfDecoderIndex = this.DecodersComponent.SelectedPanel - 7;
					if (ModeComboBox.SelectedIndex == 0)
					{
						TTXGroupBox.Visible = true;
						CCGroupBox.Visible = false;
						TTXPid.Text = OutputToProject.DecoderOutput[OfDecoderIndex].TTXId.ToString();
						if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.TTXON)
						{
							TTXOn.Checked = true;
							TTXPid.Enabled = true;
						}
						else
						{
							TTXOn.Checked = false;
							TTXPid.Enabled = false;
						}
					}
					else
					{
						TTXGroupBox.Visible = false;
						CCGroupBox.Visible = true;
						if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.CCOFF)
							CCOffRadioBtn.Checked = true;
						else
						{
							CCOnRadioBtn.Checked = true;
							if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.ATSC)
								CCComboBox.SelectedIndex = 0;
							else
								CCComboBox.SelectedIndex = 1;
						}		
					}
				}
			}
			
			else if ((OutputToProject.ScreenType == MXScreenType.Mosaic16ChPAL) ||
				(OutputToProject.ScreenType == MXScreenType.Mosaic16ChNTSC))
			{
				if (OutputToProject.ScreenType == MXScreenType.Mosaic16ChPAL)
					ModeComboBox.SelectedIndex = 0;
				else
					ModeComboBox.SelectedIndex = 1;
				// ActualChan starts at 0 and counts up as the loops walk column by column. The
				// name label goes to panel j, the three service labels go to panel ActualChan, and
				// the pids come from MosaicPids[j / 4, j % 4], so j = 6 reads row 1, column 2.
				int ActualChan = 0;
				for (int i = 0; i < 4; i++)
				{
					for (int j = i; j < 16; j += 4, ActualChan++)
					{
						DecodersComponent.addLabelToPanel(j,
							new System.Drawing.Point(0, 0),
							"Channel " + ActualChan.ToString(),
							UIConsts.DecoderNameFont,
							UIConsts.DecoderNameFontColor,
							System.Windows.Forms.DockStyle.None,
							UIConsts.DecoderLabelNameText);

						DecodersComponent.addLabelToPanel(ActualChan,
							new System.Drawing.Point(0, 40),
							"Service Name: " + OutputToProject.MosaicPids[j / 4, j % 4].ServiceName.ToString(),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");

						DecodersComponent.addLabelToPanel(ActualChan,
							new System.Drawing.Point(0, 60),
							"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[j / 4, j % 4].ServicePID),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");

						DecodersComponent.addLabelToPanel(ActualChan,
							new System.Drawing.Point(0, 80),
							"Video PID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)OutputToProject.MosaicPids[j / 4, j % 4].PID),
							UIConsts.DecoderServiceNameFont,
							UIConsts.DecoderServiceNameFontColor,
							System.Windows.Forms.DockStyle.None,
							"");
					}
				}
			}
		}

		/// <summary>
		/// Checks the radio button that matches the screen type; the CheckedChanged handlers wired
		/// in InitializeComponent turn a newly checked button into a SwitchToMode call.
		/// </summary>
		public void
		ProjectScreenTypeToUI(
			MXScreenType ScreenType
			)
		{
			switch (ScreenType)
			{
				case MXScreenType.Normal:
					RegularRadioBtn.Checked = true;
					break;
				case MXScreenType.QuadPAL:
				case MXScreenType.QuadNTSC:
					QuadRadioButton.Checked = true;
					break;
				case MXScreenType.Mosaic10ChPAL:
				case MXScreenType.Mosaic10ChNTSC:
					Mosaic10RadioBtn.Checked = true;
					break;
				case MXScreenType.Mosaic16ChPAL:
				case MXScreenType.Mosaic16ChNTSC:
					Mosaic16RadioButton.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Adds alarm labels docked to the bottom of each decoder panel, in normal and quad modes
		/// only. Alarm j is placed at y = panel height - 20 * j, so with a 150-pixel panel the
		/// third alarm (j = 2) sits at 110. A null pack adds nothing.
		/// </summary>
		public void
		ProjectStatusDataPackToUI(
			MXMessageClasses.DataPacks.MXStatusDataPack StatusToProject
			)
		{
			if (this.m_MX16Mode == MX16Mode.InNormalMode || this.m_MX16Mode == MX16Mode.InQuadMode)
			{
				int i, j;
				int Height = DecodersComponent.CalculateEachPanelHeight();
				for (i = 0; i < this.Unit.Decoders.Count; i++)
				{
					// DecAlarms is indexed by the unit's decoder index, so it must hold at least
					// as many lists as the unit has decoders.
					if (StatusToProject != null)
						for (j = 0; j < StatusToProject.DecAlarms[i].Count; j++)
							(this.DecodersComponent).addLabelToPanel(i,
								new System.Drawing.Point(0, Height - 20 * j),
								StatusToProject.DecAlarms[i][j],
								UIConsts.DecoderAlarmsFont,
								UIConsts.DecoderAlarmsFontColor,
								System.Windows.Forms.DockStyle.Bottom,
								"");
				}
			}
		}

		/// <summary>
		/// Writes the screen type chosen by the radio buttons and the PAL/NTSC combo into the given
		/// pack and returns that same pack, so the caller's object is changed. Any mode text other
		/// than exactly PAL counts as NTSC, an empty selection included, and Normal ignores the
		/// combo.
		/// </summary>
		private MXOutputDataPack
		SaveUIMXModeToOutputDataPack(
			MXOutputDataPack OutputDataPack
			)
		{
			if (Mosaic10RadioBtn.Checked)
			{
				if (this.ModeComboBox.Text == "PAL") 
					OutputDataPack.ScreenType = MXScreenType.Mosaic10ChPAL; 
				else
					OutputDataPack.ScreenType = MXScreenType.Mosaic10ChNTSC;
			}
			else if (Mosaic16RadioButton.Checked)
			{
				if (this.ModeComboBox.Text == "PAL") 
					OutputDataPack.ScreenType = MXScreenType.Mosaic16ChPAL;
				else
					OutputDataPack.ScreenType = MXScreenType.Mosaic16ChNTSC;
			}
			else if (QuadRadioButton.Checked)
			{
				if (this.ModeComboBox.Text == "PAL") 
					OutputDataPack.ScreenType = MXScreenType.QuadPAL;
				else
					OutputDataPack.ScreenType = MXScreenType.QuadNTSC;
			}
			else
			{
				OutputDataPack.ScreenType = MXScreenType.Normal;
			}
			return OutputDataPack;
		}

		// save the UI to dag
		private void
		SaveUIToDecoderDataPack(
			ref MXMessageClasses.DataPacks.MXDecoderDataPack DecoderDataPack
			)
		{
			// Copies the input selection and the timing filters into the selected decoder's entry.
			// It returns without change for a null pack, a null decoder list or no selection.
			if(DecoderDataPack == null) return;
			if(DecoderDataPack.Decoders == null)return;
			int i = this.DecodersComponent.SelectedPanel;
			if (i == -1) 
				return;
			// In 10-channel mode, panels 8 and 9 map to decoder indices 1 and 2.
			if (this.m_MX16Mode == MX16Mode.In10ChannelsMode && (i == 8 || i == 9))
				i -= 7;
			// Index -1 (nothing chosen) leaves the input as it was, while the three filters below
			// are still written.
			switch (InputComboBox.SelectedIndex)
			{
				case 0:
					(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.IN1;
					break;
				case 1:
					(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.IN2;
					break;
				case 2:
					(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.LNB;
					break;
				case 3:
					(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.CAM1;
					break;
				case 4:
					(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.CAM2;
					break;
			}
			(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).VideoPts = VideoPts.Checked;
			(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).AudioPts = AudioPts.Checked;
			(DecoderDataPack.Decoders[i] as MX4_16_DecoderInfoDataPack).PCR = PCR.Checked;
		}

		// save the UI to data pack
		private void
		SaveUIToOutputDataPack(
			ref MXMessageClasses.DataPacks.MXOutputDataPack OutputDataPack
			)
		{	
			// In normal and quad modes this writes the selected decoder's volume, mute, standard,
			// teletext or caption choice and test signal, then the screen type. In mosaic modes it
			// writes only the screen type, plus the two overtimes for 10 channels.
			if(OutputDataPack == null)return;
			if(OutputDataPack.DecoderOutput == null)return;
			if (this.m_MX16Mode == MX16Mode.InNormalMode || this.m_MX16Mode == MX16Mode.InQuadMode)
			{
				int i = this.DecodersComponent.SelectedPanel;
				if (i == -1) 
					return;
				// Inverse of the projection: slider 64 stores volume 0, and slider 10 stores 54.
				OutputDataPack.DecoderOutput[i].Volume = (uint)(64 - VolumeTrackBar.Value);
				OutputDataPack.DecoderOutput[i].Mute = MuteCheckBox.Checked;
				if (ModeComboBox.SelectedIndex == 0)
					OutputDataPack.DecoderOutput[i].PalOrNTSC = MXPalNTSCType.PAL;
				else
					OutputDataPack.DecoderOutput[i].PalOrNTSC = MXPalNTSCType.NTSC;
				// PAL stores the teletext state; NTSC stores a caption choice and clears the
				// teletext PID to 0.
				if (ModeComboBox.SelectedIndex == 0)
				{
					if (TTXOn.Checked)
					{
						// Empty, non-numeric or out-of-range text keeps the stored PID.
						uint TTXId;
						if (UInt32.TryParse(TTXPid.Text, out TTXId))
							OutputDataPack.DecoderOutput[i].TTXId = TTXId;
						OutputDataPack.DecoderOutput[i].TTXCC = MXTTXCCType.TTXON;
					}
					else
						OutputDataPack.DecoderOutput[i].TTXCC = MXTTXCCType.TTXOFF;
				}
				else
				{
					if (CCOffRadioBtn.Checked)
						OutputDataPack.DecoderOutput[i].TTXCC = MXTTXCCType.CCOFF;
					else
					{
						if (CCComboBox.SelectedIndex == 0)
							OutputDataPack.DecoderOutput[i].TTXCC = MXTTXCCType.ATSC;
						else
							OutputDataPack.DecoderOutput[i].TTXCC = MXTTXCCType.DVS157;
					}
					OutputDataPack.DecoderOutput[i].TTXId = 0;
				}
				OutputDataPack.DecoderOutput[i].TestSignal = TestSignalCheckBox.Checked;
				// The quad type is picked by the combo text, while the mosaic branches below use
				// the selected index; both treat PAL as the first item.
				if (this.m_MX16Mode == MX16Mode.InNormalMode)
					OutputDataPack.ScreenType = MXScreenType.Normal;
				else
				{
					if (ModeComboBox.Text == "PAL") 
						OutputDataPack.ScreenType = MXScreenType.QuadPAL;
					else
						OutputDataPack.ScreenType = MXScreenType.QuadNTSC;
				}
			}
			else
			{
				if (this.m_MX16Mode == MX16Mode.In10ChannelsMode)
				{
					if (this.ModeComboBox.SelectedIndex == 0) 
						OutputDataPack.ScreenType = MXScreenType.Mosaic10ChPAL; 
					else
						OutputDataPack.ScreenType = MXScreenType.Mosaic10ChNTSC;
					// Empty or non-numeric text, or values outside -32768 to 32767, keep the
					// stored overtime.
					short OverTime;
					if (Int16.TryParse(this.RoundOvertime1TextBox.Text, out OverTime))
						OutputDataPack.Mosaic10RndOverTime1 = OverTime;
					if (Int16.TryParse(this.RoundOvertime2TextBox.Text, out OverTime))
						OutputDataPack.Mosaic10RndOverTime2 = OverTime;
				}
				else
				{
					if (this.ModeComboBox.SelectedIndex == 0) 
						OutputDataPack.ScreenType = MXScreenType.Mosaic16ChPAL;
					else
						OutputDataPack.ScreenType = MXScreenType.Mosaic16ChNTSC;
				}
			}
		}

		#region Events
		/// <summary>
		/// Opens the service picker for the double-clicked panel and sends the result. Real decoder
		/// panels (every panel in normal and quad, and panels 8 and 9 in 10-channel mode) load that
		/// decoder's services, let the dialog edit the decoder and output packs, and send both.
		/// Mosaic panels open the dialog in AllOpen mode and send the output pack with a quad type.
		/// They then store the chosen pid in the panel's MosaicPids cell and send again with the
		/// mosaic type.
		/// </summary>
		private void
		DecodersComponent_PanelDoubleClicked(
			object sender,
			PanelsComponent.PanelEventArgs e
			)
		{
            // RealDecoderIndex is the 1-based number handed to the dialog and MosaicSpan the
            // 0-based index into Unit.Decoders. Normal panel 2 gives 3 and 2, and 10-channel panel
            // 9 gives 3 and 2.
            int RealDecoderIndex = 0, MosaicSpan = 0;
			if (this.m_MX16Mode == MX16Mode.InNormalMode || 
				this.m_MX16Mode == MX16Mode.InQuadMode ||
				((this.m_MX16Mode == MX16Mode.In10ChannelsMode) && 
				((e.PanelNumber == 8) || (e.PanelNumber == 9))))
			{
				if (this.m_MX16Mode == MX16Mode.InNormalMode || 
					this.m_MX16Mode == MX16Mode.InQuadMode)
				{
					RealDecoderIndex = e.PanelNumber + 1;
					MosaicSpan = e.PanelNumber;
				}
				else
				{
					RealDecoderIndex = e.PanelNumber - 6;
					MosaicSpan = e.PanelNumber - 7;
				}
				// IgnoreHide is raised only around the service load and is reset in finally, after
				// which the connection form is hidden even if loading throws.
				ConnectionAttempt.IgnoreHide = true;
                try
                {
                    this.Unit.LoadServicesForMX4_16_Decoder(MosaicSpan);
                }
                finally
                {
                    ConnectionAttempt.IgnoreHide = false;
                    ConnectionAttempt.HideForm();
                }
				MXDecoder CurrentDecoder = this.Unit.Decoders[MosaicSpan];
				MXServicesForm ServiceDialog = 
					new MXServicesForm(CurrentDecoder.DecoderServices, RealDecoderIndex, this.Unit.Communicator,
					MXServiceFormOpenType.ServicesOnly, this.m_Unit.Alias, MXType.MX4_16);
				if (ServiceDialog.ShowDialog() == DialogResult.OK)
				{
					DecoderMX4_16_CommandMessage DecoderCommand = new DecoderMX4_16_CommandMessage();
					OutputMXCommandMessage OutputCommand = new OutputMXCommandMessage();
					DecoderCommand.DataPack = this.Unit.SaveToDecoderDataPack();
					OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
					// Normal mode forces a Normal screen. Otherwise (quad, or a 10-channel inner
					// panel) the PAL or NTSC text picks a quad type, and any other text throws
					// before anything is sent.
					if(this.m_MX16Mode == MX16Mode.InNormalMode)
					{
						OutputCommand.DataPack.ScreenType = MXScreenType.Normal;
					}
					else
					{
						if (ModeComboBox.Text == "PAL") 
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadPAL;
						else if(ModeComboBox.Text == "NTSC")
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadNTSC;
						else throw new Exception("You didnt set PAL/NTSC!");
					}
					// The dialog writes its choice into both packs by reference, after the screen
					// type has been set.
					ServiceDialog.SaveUIToMX4_16_DataPack(ref DecoderCommand.DataPack, ref OutputCommand.DataPack);
					// The decoder pack goes first and the output pack is sent only if it
					// succeeded; the unit and the panels are updated only when both sends succeed.
					if (!this.Unit.Communicator.SendMXMessage(DecoderCommand, false))
					{
						this.Unit.Connected = false;
						m_ConnectionLossHandler.HandleConnectionLoss();
					}
					else
					{
						if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
						{
							this.Unit.Connected = false;
							m_ConnectionLossHandler.HandleConnectionLoss();
						}
						else
						{
							this.Unit.LoadFromDecoderDataPack(DecoderCommand.DataPack);
							this.Unit.LoadFromOutputDataPack(OutputCommand.DataPack);
							ProjectEntireDecoderDataPackToUI(DecoderCommand.DataPack);	
						}
					}
				}
			}
			else
			{
				int bufindex, FirstIndex;
				// In 10-channel mode even panels edit decoder 0 and odd panels decoder 3, with
				// dialog numbers 1 and 4.
				if (this.m_MX16Mode == MX16Mode.In10ChannelsMode)
				{
					if (e.PanelNumber == 0 || e.PanelNumber == 2 ||
						e.PanelNumber == 4 || e.PanelNumber == 6)
					{
						RealDecoderIndex = 1;
						MosaicSpan = 0;
					}
					else
					{
						RealDecoderIndex = 4;
						MosaicSpan = 3;
					}
					MXDecoder CurrentDecoder = this.Unit.Decoders[MosaicSpan];
					MXServicesForm ServiceDialog = new MXServicesForm(CurrentDecoder.DecoderServices,
						RealDecoderIndex, this.Unit.Communicator, MXServiceFormOpenType.AllOpen, this.m_Unit.Alias, MXType.MX4_16);
					if (ServiceDialog.ShowDialog() == DialogResult.OK)
					{
						OutputMXCommandMessage OutputCommand = new OutputMXCommandMessage();
						OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
						// The pack is first sent with a quad type; only after that succeeds is the
						// mosaic cell written and the pack resent as a mosaic.
						if (this.ModeComboBox.Text == "PAL") 
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadPAL;
						else if (this.ModeComboBox.Text == "NTSC")
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadNTSC;
						else throw new Exception("You Didnt Set PAL/NTSC in the Mode ComboBox!");
						if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
						{
							this.Unit.Connected = false;
							m_ConnectionLossHandler.HandleConnectionLoss();
						}
						else
						{							
							// Even panel 2k maps to MosaicPids[0, k] and odd panel 2k+1 to
							// MosaicPids[3, k], so panel 5 fills [3, 2], the cell
							// ProjectOutputDataPackToUI shows there.
							switch (e.PanelNumber)
							{
								case 0:
									bufindex = 0;
									FirstIndex = 0;
									break;
								case 1:
									bufindex = 3;
									FirstIndex = 0;
									break;
								case 2:
									bufindex = 0;
									FirstIndex = 1;
									break;
								case 3:
									bufindex = 3;
									FirstIndex = 1;
									break;
								case 4:
									bufindex = 0;
									FirstIndex = 2;
									break;
								case 5:
									bufindex = 3;
									FirstIndex = 2;
									break;
								case 6:
									bufindex = 0;
									FirstIndex = 3;
									break;
								case 7:
									bufindex = 3;
									FirstIndex = 3;
									break;
								default:
									throw new Exception("that channel doesnt exist!");
							}
							// The four fields of the dialog's MosaicPid are copied one by one into
							// the cell of the pack about to be resent.
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].Encrypted =
								ServiceDialog.MosaicPid.Encrypted;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].PID = ServiceDialog.MosaicPid.PID;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].ServiceName = ServiceDialog.MosaicPid.ServiceName;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].ServicePID = ServiceDialog.MosaicPid.ServicePID;
							if (this.ModeComboBox.Text == "PAL") 
								OutputCommand.DataPack.ScreenType = MXScreenType.Mosaic10ChPAL;
							else if (this.ModeComboBox.Text == "NTSC")
								OutputCommand.DataPack.ScreenType = MXScreenType.Mosaic10ChNTSC;
							else throw new Exception("You Didnt Set PAL/NTSC in the Mode ComboBox!");
							if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
							{
								this.Unit.Connected = false;
								m_ConnectionLossHandler.HandleConnectionLoss();
							}
						}
					}
				}
				else if (this.m_MX16Mode == MX16Mode.In16ChannelsMode)
				{
					// The column (panel % 4) picks the decoder: column 0 edits decoder 0 with
					// dialog number 1, and column 3 edits decoder 3 with number 4. Panels beyond
					// 15 throw.
					if (e.PanelNumber == 0 || e.PanelNumber == 4 ||
						e.PanelNumber == 8 || e.PanelNumber == 12)
					{
						RealDecoderIndex = 1;
						MosaicSpan = 0;
					}
					else if (e.PanelNumber == 1 || e.PanelNumber == 5 ||
						e.PanelNumber == 9 || e.PanelNumber == 13)
					{
						RealDecoderIndex = 2;
						MosaicSpan = 1;
					}
					else if (e.PanelNumber == 2 || e.PanelNumber == 6 ||
						e.PanelNumber == 10 || e.PanelNumber == 14)
					{
						RealDecoderIndex = 3;
						MosaicSpan = 2;
					}
					else if (e.PanelNumber == 3 || e.PanelNumber == 7 ||
						e.PanelNumber == 11 || e.PanelNumber == 15)
					{
						RealDecoderIndex = 4;
						MosaicSpan = 3;
					}
					else
						throw new Exception("The pannel pressed isnt in range!");
					MXDecoder CurrentDecoder = this.Unit.Decoders[MosaicSpan];
					MXServicesForm ServiceDialog = new MXServicesForm(CurrentDecoder.DecoderServices,RealDecoderIndex, 
						this.Unit.Communicator, MXServiceFormOpenType.AllOpen, this.m_Unit.Alias, MXType.MX4_16);
					if (ServiceDialog.ShowDialog() == DialogResult.OK)
					{
						OutputMXCommandMessage OutputCommand = new OutputMXCommandMessage();
						OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
						if (this.ModeComboBox.Text == "PAL") 
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadPAL;
						else if (this.ModeComboBox.Text == "NTSC")
							OutputCommand.DataPack.ScreenType = MXScreenType.QuadNTSC;
						else throw new Exception("You Didnt Set PAL/NTSC in the Mode ComboBox!");
						if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
						{
							this.Unit.Connected = false;
							m_ConnectionLossHandler.HandleConnectionLoss();
							return;
						}
						else
						{							
							// Panel p maps to MosaicPids[p % 4, p / 4], so panel 6 fills [2, 1].
							switch (e.PanelNumber)
							{
								case 0:
									bufindex = 0;
									FirstIndex = 0;
									break;
								case 1:
									bufindex = 1;
									FirstIndex = 0;
									break;
								case 2:
									bufindex = 2;
									FirstIndex = 0;
									break;
								case 3:
									bufindex = 3;
									FirstIndex = 0;
									break;
								case 4:
									bufindex = 0;
									FirstIndex = 1;
									break;
								case 5:
									bufindex = 1;
									FirstIndex = 1;
									break;
								case 6:
									bufindex = 2;
									FirstIndex = 1;
									break;
								case 7:
									bufindex = 3;
									FirstIndex = 1;
									break;
								case 8:
									bufindex = 0;
									FirstIndex = 2;
									break;
								case 9:
									bufindex = 1;
									FirstIndex = 2;
									break;
								case 10:
									bufindex = 2;
									FirstIndex = 2;
									break;
								case 11:
									bufindex = 3;
									FirstIndex = 2;
									break;
								case 12:
									bufindex = 0;
									FirstIndex = 3;
									break;
								case 13:
									bufindex = 1;
									FirstIndex = 3;
									break;
								case 14:
									bufindex = 2;
									FirstIndex = 3;
									break;
								case 15:
									bufindex = 3;
									FirstIndex = 3;
									break;
								default:
									throw new Exception("that channel doesnt exist!");
							}
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].Encrypted =
								ServiceDialog.MosaicPid.Encrypted;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].PID = ServiceDialog.MosaicPid.PID;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].ServiceName = ServiceDialog.MosaicPid.ServiceName;
							OutputCommand.DataPack.MosaicPids[bufindex, FirstIndex].ServicePID = ServiceDialog.MosaicPid.ServicePID;
							if (this.ModeComboBox.Text == "PAL") 
								OutputCommand.DataPack.ScreenType = MXScreenType.Mosaic16ChPAL;
							else if (this.ModeComboBox.Text == "NTSC")
								OutputCommand.DataPack.ScreenType = MXScreenType.Mosaic16ChNTSC;
							else throw new Exception("You Didnt Set PAL/NTSC in the Mode ComboBox!");
							// After a successful resend, the sent pack is projected with decoder
							// entry 0 so the 16-channel labels show the new pid.
							if (!this.Unit.Communicator.SendMXMessage(OutputCommand, false))
							{
								this.Unit.Connected = false;
								m_ConnectionLossHandler.HandleConnectionLoss();
								return;
							}
							else
								this.ProjectOutputDataPackToUI(OutputCommand.DataPack, 0);
						}
					}
				}
			}
		}

		private void
		DecodersComponent_PanelMouseDown(
			object sender,
			PanelsComponent.PanelMouseEventArgs e
			)
		{
			// Clicks before a unit is set are ignored.
			if (this.m_Unit == null) 
				return;
			// Only left clicks project; the panel index is whatever DecodersComponent holds as
			// selected at that moment.
			if (e.Button == MouseButtons.Left)
			{
				PanelPressed(DecodersComponent.SelectedPanel);	    
			}
		}

		private void
		CCOffRadioBtn_CheckedChanged(
			object sender, 
			System.EventArgs e
			)
		{
			CCComboBox.Visible = false;
		}

		private void
		CCOnRadioBtn_CheckedChanged(
			object sender,
			System.EventArgs e
			)
		{
			CCComboBox.Visible= true;
			if (CCComboBox.SelectedIndex == -1)
				CCComboBox.SelectedIndex = 0;
		}
        
		private void
		MuteCheckBox_CheckedChanged(
			object sender,
			System.EventArgs e
			)
		{
			VolumeTrackBar.Enabled = !MuteCheckBox.Checked;
		}
        
		private void
		DecodersApplyConfiguration_Click(
			object sender,
			System.EventArgs e
			)
		{
			OutputMXCommandMessage OutputCommand = new OutputMXCommandMessage();
			DecoderMX4_16_CommandMessage DecoderCommand = new DecoderMX4_16_CommandMessage();
			OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
			DecoderCommand.DataPack = this.Unit.SaveToDecoderDataPack();
			SaveUIToDecoderDataPack(ref DecoderCommand.DataPack);
			SaveUIToOutputDataPack(ref OutputCommand.DataPack);
			if (!this.Unit.Communicator.SendMXMessage(OutputCommand, this.Unit.Alias, false))
			{
				this.Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else if (!this.Unit.Communicator.SendMXMessage(DecoderCommand, this.Unit.Alias, false))
			{
				this.Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				this.Unit.LoadFromDecoderDataPack(DecoderCommand.DataPack);
				this.Unit.LoadFromOutputDataPack(OutputCommand.DataPack);
			}
		}

		/// <summary>
		/// Acts only when this button becomes checked; the button being unchecked sees Checked
		/// false and does nothing, so one layout switch runs per choice.
		/// </summary>
		private void
		RegularRadioBtn_CheckedChanged(
			object sender, 
			System.EventArgs e
			)
		{
			if (RegularRadioBtn.Checked)
				SwitchToMode(MX16Mode.InNormalMode);
		}
        
		/// <summary>
		/// Same pattern for the 10-channel mosaic.
		/// </summary>
		private void
		Mosaic10RadioBtn_CheckedChanged(
			object sender, 
			System.EventArgs e
			)
		{
			if (Mosaic10RadioBtn.Checked)
				SwitchToMode(MX16Mode.In10ChannelsMode);
		}
        
		/// <summary>
		/// Same pattern for the 16-channel mosaic.
		/// </summary>
		private void
		Mosaic16RadioButton_CheckedChanged(
			object sender,
			System.EventArgs e
			)
		{
			if (Mosaic16RadioButton.Checked)
				SwitchToMode(MX16Mode.In16ChannelsMode);
		}

		/// <summary>
		/// Applies the side controls to the device. For real decoder panels, the decoder pack is
		/// filled from the UI and sent first. The unit then reloads it together with the output
		/// copy, which does not yet hold the UI's values. The output pack is then filled from the
		/// UI; when the stored type was Normal and a mosaic is requested, it is sent once with the
		/// matching quad type before the mosaic send.
		/// </summary>
		private void
		DecodersApplyConfiguration_Click_1(
			object sender,
			System.EventArgs e
			)
		{
			bool DummyRegular = false;
			MXScreenType DummyScreenType;
			OutputMXCommandMessage OutputCommand = new OutputMXCommandMessage();
			OutputCommand.DataPack = this.Unit.SaveToOutputDataPack();
			if ((this.m_MX16Mode == MX16Mode.InNormalMode) ||
				(this.m_MX16Mode == MX16Mode.InQuadMode) ||
				((this.m_MX16Mode == MX16Mode.In10ChannelsMode) && 
				((this.DecodersComponent.SelectedPanel == 8) || (this.DecodersComponent.SelectedPanel == 9))))
			{
				DecoderMX4_16_CommandMessage DecoderCommand = 
					new DecoderMX4_16_CommandMessage();
				DecoderCommand.DataPack = this.Unit.SaveToDecoderDataPack();
				SaveUIToDecoderDataPack(ref DecoderCommand.DataPack);
				if (!this.Unit.Communicator.SendMXMessage(DecoderCommand, this.Unit.Alias, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				else
				{
					this.Unit.LoadFromDecoderDataPack(DecoderCommand.DataPack);
					this.Unit.LoadFromOutputDataPack(OutputCommand.DataPack);
				}
			}
			// Read before SaveUIToOutputDataPack, so it reflects the unit's stored type rather
			// than the requested one.
			if (this.Unit.SaveToOutputDataPack().ScreenType == MXScreenType.Normal)
				DummyRegular = true;
			SaveUIToOutputDataPack(ref OutputCommand.DataPack);
			if (((OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic10ChPAL) ||
				(OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic10ChNTSC) ||
				(OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic16ChPAL) ||
				(OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic16ChNTSC)) && DummyRegular)
			{
				// The requested mosaic type is kept so it can be restored after the intermediate
				// quad send; NTSC mosaics pass through QuadNTSC and every other mosaic through
				// QuadPAL.
				DummyScreenType = OutputCommand.DataPack.ScreenType;
				if ((OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic10ChNTSC) ||
					(OutputCommand.DataPack.ScreenType == MXScreenType.Mosaic16ChNTSC))
				{
					OutputCommand.DataPack.ScreenType = MXScreenType.QuadNTSC;
				}
				else
				{
					OutputCommand.DataPack.ScreenType = MXScreenType.QuadPAL;
				}
				if (!this.Unit.Communicator.SendMXMessage(OutputCommand, this.Unit.Alias, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				else
					OutputCommand.DataPack.ScreenType = DummyScreenType;
			}
			// The final send carries the requested screen type.
			if (!this.Unit.Communicator.SendMXMessage(OutputCommand, this.Unit.Alias, false))
			{
				this.Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		private void
		QuadRadioButton_CheckedChanged(
			object sender,
			System.EventArgs e
			)
		{
			if (QuadRadioButton.Checked)
				this.SwitchToMode(MX16Mode.InQuadMode);
		}
        
		/// <summary>
		/// The channel id is the raw SelectedPanel index, not mapped through the current mode.
		/// </summary>
		private void
		ResetChan_Click(
			object sender,
			System.EventArgs e
			)
		{
			MXMessageClasses.ResetChannelMXCommandMessage ChanResetCommand =
				new MXMessageClasses.ResetChannelMXCommandMessage();
			ChanResetCommand.ChannelID = this.DecodersComponent.SelectedPanel;
			if (!this.Unit.Communicator.SendMXMessage(ChanResetCommand, this.Unit.Alias, false))
			{
				this.Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}
        
		/// <summary>
		/// Swaps the teletext and caption groups to match the chosen standard in normal and quad
		/// modes; mosaic modes leave them as they are. Setting SelectedIndex in the projections
		/// also runs this handler.
		/// </summary>
		private void
		ModeComboBox_SelectedIndexChanged(
			object sender,
			System.EventArgs e
			)
		{
			if (this.m_MX16Mode == MX16Mode.InNormalMode || this.m_MX16Mode == MX16Mode.InQuadMode)
			{
				if (ModeComboBox.Text == "PAL")
				{
					TTXGroupBox.Visible = true;
					CCGroupBox.Visible = false;
				}
				else
				{
					TTXGroupBox.Visible = false;
					CCGroupBox.Visible = true;
				}
			}
		}
		/// <summary>
		/// Keeps the PID box editable only while teletext is on, matching what
		/// ProjectOutputDataPackToUI sets.
		/// </summary>
		private void
		TTXOn_CheckedChanged(
			object sender,
			EventArgs e
			)
		{
			this.TTXPid.Enabled = this.TTXOn.Checked;
		}
		#endregion

		#region Constructors and Destructors

		public
		MX16DecodersForm(
			MXUnit ForUnit,
			IConnectionLossHandler ConnectionLossHandler,
			ArrayList MX16Forms
			)
		{
			// Controls must exist before the Unit setter projects into them.
			InitializeComponent();
			// Neither projection run by the setter sends a message, so the connection-loss handler
			// can be assigned afterwards.
			this.Unit = ForUnit;
			this.m_ConnectionLossHandler = ConnectionLossHandler;
			// Checking the matching radio button switches the layout to the unit's screen type
			// before the output values are projected using decoder entry 0.
			ProjectScreenTypeToUI(ForUnit.SaveToOutputDataPack().ScreenType);
			ProjectOutputDataPackToUI(this.Unit.SaveToOutputDataPack(), 0);
			// Runs last, so the per-decoder controls start disabled even after SwitchToNormalMode
			// or SwitchToQuadMode has enabled them.
			this.DisableDecoderInfoPanel();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void
		Dispose(
			bool disposing
			)
		{
			// The designer container is released only on explicit disposal; the base class then
			// releases the controls.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void
		InitializeComponent()
		{
			this.MainDecoderInfoPanel = new System.Windows.Forms.Panel();
			this.ModeComboBox = new Stimulsoft.Controls.StiComboBox();
			this.RoundOvertime2TextBox = new Stimulsoft.Controls.StiTextBox();
			this.RoundOvertime1TextBox = new Stimulsoft.Controls.StiTextBox();
			this.DecoderInfoPanel = new System.Windows.Forms.Panel();
			this.InputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.MuteCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.CCGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.CCComboBox = new Stimulsoft.Controls.StiComboBox();
			this.CCOnRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.CCOffRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.TTXGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.TTXPid = new Stimulsoft.Controls.StiTextBox();
			this.TTXOn = new Stimulsoft.Controls.StiCheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TimingFiltersGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.PCR = new Stimulsoft.Controls.StiCheckBox();
			this.AudioPts = new Stimulsoft.Controls.StiCheckBox();
			this.VideoPts = new Stimulsoft.Controls.StiCheckBox();
			this.TestSignalCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.DecodersApplyConfiguration = new Stimulsoft.Controls.StiButton();
			this.ResetChan = new Stimulsoft.Controls.StiButton();
			this.label25 = new System.Windows.Forms.Label();
			this.VolumeLabel = new System.Windows.Forms.Label();
			this.VolumeTrackBar = new System.Windows.Forms.TrackBar();
			this.RoundOvertime1Label = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.RoundOvertime2Label = new System.Windows.Forms.Label();
			this.QuadGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.Mosaic16RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.Mosaic10RadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.QuadRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.RegularRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.DecodersComponent = new PanelsComponent.PanelsComponent();
			this.MainDecoderInfoPanel.SuspendLayout();
			this.DecoderInfoPanel.SuspendLayout();
			this.CCGroupBox.SuspendLayout();
			this.TTXGroupBox.SuspendLayout();
			this.TimingFiltersGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).BeginInit();
			this.QuadGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainDecoderInfoPanel
			// 
			this.MainDecoderInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.MainDecoderInfoPanel.AutoScroll = true;
			this.MainDecoderInfoPanel.Controls.Add(this.ModeComboBox);
			this.MainDecoderInfoPanel.Controls.Add(this.RoundOvertime2TextBox);
			this.MainDecoderInfoPanel.Controls.Add(this.RoundOvertime1TextBox);
			this.MainDecoderInfoPanel.Controls.Add(this.DecoderInfoPanel);
			this.MainDecoderInfoPanel.Controls.Add(this.RoundOvertime1Label);
			this.MainDecoderInfoPanel.Controls.Add(this.label19);
			this.MainDecoderInfoPanel.Controls.Add(this.RoundOvertime2Label);
			this.MainDecoderInfoPanel.Controls.Add(this.QuadGroupBox);
			this.MainDecoderInfoPanel.Location = new System.Drawing.Point(0, 0);
			this.MainDecoderInfoPanel.Name = "MainDecoderInfoPanel";
			this.MainDecoderInfoPanel.Size = new System.Drawing.Size(168, 600);
			this.MainDecoderInfoPanel.TabIndex = 29;
			// 
			// ModeComboBox
			// 
			this.ModeComboBox.Items.AddRange(new object[] {
															   "PAL",
															   "NTSC"});
			this.ModeComboBox.Location = new System.Drawing.Point(72, 152);
			this.ModeComboBox.Name = "ModeComboBox";
			this.ModeComboBox.Size = new System.Drawing.Size(72, 21);
			this.ModeComboBox.TabIndex = 63;
			this.ModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ModeComboBox_SelectedIndexChanged);
			// 
			// RoundOvertime2TextBox
			// 
			this.RoundOvertime2TextBox.Location = new System.Drawing.Point(112, 208);
			this.RoundOvertime2TextBox.Name = "RoundOvertime2TextBox";
			this.RoundOvertime2TextBox.Size = new System.Drawing.Size(32, 20);
			this.RoundOvertime2TextBox.TabIndex = 62;
			this.RoundOvertime2TextBox.Text = "";
			// 
			// RoundOvertime1TextBox
			// 
			this.RoundOvertime1TextBox.Location = new System.Drawing.Point(112, 184);
			this.RoundOvertime1TextBox.Name = "RoundOvertime1TextBox";
			this.RoundOvertime1TextBox.Size = new System.Drawing.Size(32, 20);
			this.RoundOvertime1TextBox.TabIndex = 61;
			this.RoundOvertime1TextBox.Text = "";
			// 
			// DecoderInfoPanel
			// 
			this.DecoderInfoPanel.Controls.Add(this.InputComboBox);
			this.DecoderInfoPanel.Controls.Add(this.MuteCheckBox);
			this.DecoderInfoPanel.Controls.Add(this.CCGroupBox);
			this.DecoderInfoPanel.Controls.Add(this.TTXGroupBox);
			this.DecoderInfoPanel.Controls.Add(this.TimingFiltersGroupBox);
			this.DecoderInfoPanel.Controls.Add(this.TestSignalCheckBox);
			this.DecoderInfoPanel.Controls.Add(this.DecodersApplyConfiguration);
			this.DecoderInfoPanel.Controls.Add(this.ResetChan);
			this.DecoderInfoPanel.Controls.Add(this.label25);
			this.DecoderInfoPanel.Controls.Add(this.VolumeLabel);
			this.DecoderInfoPanel.Controls.Add(this.VolumeTrackBar);
			this.DecoderInfoPanel.Location = new System.Drawing.Point(0, 232);
			this.DecoderInfoPanel.Name = "DecoderInfoPanel";
			this.DecoderInfoPanel.Size = new System.Drawing.Size(168, 368);
			this.DecoderInfoPanel.TabIndex = 56;
			// 
			// InputComboBox
			// 
			this.InputComboBox.Items.AddRange(new object[] {
															   "ASI1",
															   "ASI2",
															   "QPSK/QAM",
															   "CAM1",
															   "CAM2"});
			this.InputComboBox.Location = new System.Drawing.Point(64, 92);
			this.InputComboBox.Name = "InputComboBox";
			this.InputComboBox.Size = new System.Drawing.Size(88, 21);
			this.InputComboBox.TabIndex = 74;
			// 
			// MuteCheckBox
			// 
			this.MuteCheckBox.Image = null;
			this.MuteCheckBox.Location = new System.Drawing.Point(56, 72);
			this.MuteCheckBox.Name = "MuteCheckBox";
			this.MuteCheckBox.Size = new System.Drawing.Size(48, 16);
			this.MuteCheckBox.TabIndex = 73;
			this.MuteCheckBox.Text = "Mute";
			// 
			// CCGroupBox
			// 
			this.CCGroupBox.Controls.Add(this.CCComboBox);
			this.CCGroupBox.Controls.Add(this.CCOnRadioBtn);
			this.CCGroupBox.Controls.Add(this.CCOffRadioBtn);
			this.CCGroupBox.DockPadding.Bottom = 6;
			this.CCGroupBox.DockPadding.Left = 6;
			this.CCGroupBox.DockPadding.Right = 6;
			this.CCGroupBox.DockPadding.Top = 16;
			this.CCGroupBox.Location = new System.Drawing.Point(16, 128);
			this.CCGroupBox.Name = "CCGroupBox";
			this.CCGroupBox.Size = new System.Drawing.Size(136, 72);
			this.CCGroupBox.TabIndex = 72;
			this.CCGroupBox.Text = "Closed Caption";
			// 
			// CCComboBox
			// 
			this.CCComboBox.Items.AddRange(new object[] {
															"ATSC",
															"DVS157"});
			this.CCComboBox.Location = new System.Drawing.Point(56, 44);
			this.CCComboBox.Name = "CCComboBox";
			this.CCComboBox.Size = new System.Drawing.Size(64, 21);
			this.CCComboBox.TabIndex = 2;
			// 
			// CCOnRadioBtn
			// 
			this.CCOnRadioBtn.Image = null;
			this.CCOnRadioBtn.Location = new System.Drawing.Point(8, 48);
			this.CCOnRadioBtn.Name = "CCOnRadioBtn";
			this.CCOnRadioBtn.Size = new System.Drawing.Size(56, 16);
			this.CCOnRadioBtn.TabIndex = 1;
			this.CCOnRadioBtn.Text = "On";
			// 
			// CCOffRadioBtn
			// 
			this.CCOffRadioBtn.Image = null;
			this.CCOffRadioBtn.Location = new System.Drawing.Point(8, 24);
			this.CCOffRadioBtn.Name = "CCOffRadioBtn";
			this.CCOffRadioBtn.Size = new System.Drawing.Size(56, 16);
			this.CCOffRadioBtn.TabIndex = 0;
			this.CCOffRadioBtn.Text = "Off";
			// 
			// TTXGroupBox
			// 
			this.TTXGroupBox.Controls.Add(this.TTXPid);
			this.TTXGroupBox.Controls.Add(this.TTXOn);
			this.TTXGroupBox.Controls.Add(this.label1);
			this.TTXGroupBox.DockPadding.Bottom = 6;
			this.TTXGroupBox.DockPadding.Left = 6;
			this.TTXGroupBox.DockPadding.Right = 6;
			this.TTXGroupBox.DockPadding.Top = 16;
			this.TTXGroupBox.Location = new System.Drawing.Point(16, 128);
			this.TTXGroupBox.Name = "TTXGroupBox";
			this.TTXGroupBox.Size = new System.Drawing.Size(136, 72);
			this.TTXGroupBox.TabIndex = 71;
			this.TTXGroupBox.Text = "Teletext";
			// 
			// TTXPid
			// 
			this.TTXPid.Location = new System.Drawing.Point(72, 46);
			this.TTXPid.Name = "TTXPid";
			this.TTXPid.Size = new System.Drawing.Size(48, 20);
			this.TTXPid.TabIndex = 1;
			this.TTXPid.Text = "";
			// 
			// TTXOn
			// 
			this.TTXOn.Image = null;
			this.TTXOn.Location = new System.Drawing.Point(16, 24);
			this.TTXOn.Name = "TTXOn";
			this.TTXOn.Size = new System.Drawing.Size(104, 16);
			this.TTXOn.TabIndex = 0;
			this.TTXOn.Text = "On";
			this.TTXOn.CheckedChanged += new System.EventHandler(this.TTXOn_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 67;
			this.label1.Text = "TTX Pid:";
			// 
			// TimingFiltersGroupBox
			// 
			this.TimingFiltersGroupBox.Controls.Add(this.PCR);
			this.TimingFiltersGroupBox.Controls.Add(this.AudioPts);
			this.TimingFiltersGroupBox.Controls.Add(this.VideoPts);
			this.TimingFiltersGroupBox.DockPadding.Bottom = 6;
			this.TimingFiltersGroupBox.DockPadding.Left = 6;
			this.TimingFiltersGroupBox.DockPadding.Right = 6;
			this.TimingFiltersGroupBox.DockPadding.Top = 16;
			this.TimingFiltersGroupBox.Location = new System.Drawing.Point(16, 232);
			this.TimingFiltersGroupBox.Name = "TimingFiltersGroupBox";
			this.TimingFiltersGroupBox.Size = new System.Drawing.Size(136, 96);
			this.TimingFiltersGroupBox.TabIndex = 70;
			this.TimingFiltersGroupBox.Text = "Timing Filters";
			// 
			// PCR
			// 
			this.PCR.Image = null;
			this.PCR.Location = new System.Drawing.Point(16, 72);
			this.PCR.Name = "PCR";
			this.PCR.Size = new System.Drawing.Size(104, 16);
			this.PCR.TabIndex = 2;
			this.PCR.Text = "PCR";
			// 
			// AudioPts
			// 
			this.AudioPts.Image = null;
			this.AudioPts.Location = new System.Drawing.Point(16, 48);
			this.AudioPts.Name = "AudioPts";
			this.AudioPts.Size = new System.Drawing.Size(104, 16);
			this.AudioPts.TabIndex = 1;
			this.AudioPts.Text = "Audio Pts";
			// 
			// VideoPts
			// 
			this.VideoPts.Image = null;
			this.VideoPts.Location = new System.Drawing.Point(16, 24);
			this.VideoPts.Name = "VideoPts";
			this.VideoPts.Size = new System.Drawing.Size(112, 16);
			this.VideoPts.TabIndex = 0;
			this.VideoPts.Text = "Video Pts";
			// 
			// TestSignalCheckBox
			// 
			this.TestSignalCheckBox.Image = null;
			this.TestSignalCheckBox.Location = new System.Drawing.Point(24, 208);
			this.TestSignalCheckBox.Name = "TestSignalCheckBox";
			this.TestSignalCheckBox.Size = new System.Drawing.Size(96, 16);
			this.TestSignalCheckBox.TabIndex = 69;
			this.TestSignalCheckBox.Text = "Test Signal";
			// 
			// DecodersApplyConfiguration
			// 
			this.DecodersApplyConfiguration.BackColor = System.Drawing.Color.Transparent;
			this.DecodersApplyConfiguration.Image = null;
			this.DecodersApplyConfiguration.Location = new System.Drawing.Point(8, 336);
			this.DecodersApplyConfiguration.Name = "DecodersApplyConfiguration";
			this.DecodersApplyConfiguration.Size = new System.Drawing.Size(64, 24);
			this.DecodersApplyConfiguration.TabIndex = 68;
			this.DecodersApplyConfiguration.Text = "Apply";
			this.DecodersApplyConfiguration.Click += new System.EventHandler(this.DecodersApplyConfiguration_Click_1);
			// 
			// ResetChan
			// 
			this.ResetChan.BackColor = System.Drawing.Color.Transparent;
			this.ResetChan.Image = null;
			this.ResetChan.Location = new System.Drawing.Point(80, 336);
			this.ResetChan.Name = "ResetChan";
			this.ResetChan.Size = new System.Drawing.Size(72, 24);
			this.ResetChan.TabIndex = 67;
			this.ResetChan.Text = "Reset Chan";
			this.ResetChan.Click += new System.EventHandler(this.ResetChan_Click);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(24, 96);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(36, 24);
			this.label25.TabIndex = 62;
			this.label25.Text = "Input:";
			// 
			// VolumeLabel
			// 
			this.VolumeLabel.Location = new System.Drawing.Point(16, 8);
			this.VolumeLabel.Name = "VolumeLabel";
			this.VolumeLabel.Size = new System.Drawing.Size(48, 16);
			this.VolumeLabel.TabIndex = 56;
			this.VolumeLabel.Text = "Volume:";
			// 
			// VolumeTrackBar
			// 
			this.VolumeTrackBar.AutoSize = false;
			this.VolumeTrackBar.Location = new System.Drawing.Point(8, 32);
			this.VolumeTrackBar.Maximum = 64;
			this.VolumeTrackBar.Name = "VolumeTrackBar";
			this.VolumeTrackBar.Size = new System.Drawing.Size(144, 32);
			this.VolumeTrackBar.TabIndex = 55;
			// 
			// RoundOvertime1Label
			// 
			this.RoundOvertime1Label.Enabled = false;
			this.RoundOvertime1Label.Location = new System.Drawing.Point(8, 184);
			this.RoundOvertime1Label.Name = "RoundOvertime1Label";
			this.RoundOvertime1Label.Size = new System.Drawing.Size(96, 16);
			this.RoundOvertime1Label.TabIndex = 54;
			this.RoundOvertime1Label.Text = "Round Overtime 1";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(32, 155);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(40, 16);
			this.label19.TabIndex = 60;
			this.label19.Text = "Mode:";
			// 
			// RoundOvertime2Label
			// 
			this.RoundOvertime2Label.Enabled = false;
			this.RoundOvertime2Label.Location = new System.Drawing.Point(8, 208);
			this.RoundOvertime2Label.Name = "RoundOvertime2Label";
			this.RoundOvertime2Label.Size = new System.Drawing.Size(96, 16);
			this.RoundOvertime2Label.TabIndex = 55;
			this.RoundOvertime2Label.Text = "Round Overtime 2";
			// 
			// QuadGroupBox
			// 
			this.QuadGroupBox.Controls.Add(this.Mosaic16RadioButton);
			this.QuadGroupBox.Controls.Add(this.Mosaic10RadioBtn);
			this.QuadGroupBox.Controls.Add(this.QuadRadioButton);
			this.QuadGroupBox.Controls.Add(this.RegularRadioBtn);
			this.QuadGroupBox.DockPadding.Bottom = 6;
			this.QuadGroupBox.DockPadding.Left = 6;
			this.QuadGroupBox.DockPadding.Right = 6;
			this.QuadGroupBox.DockPadding.Top = 16;
			this.QuadGroupBox.Location = new System.Drawing.Point(24, 16);
			this.QuadGroupBox.Name = "QuadGroupBox";
			this.QuadGroupBox.Size = new System.Drawing.Size(120, 120);
			this.QuadGroupBox.TabIndex = 64;
			this.QuadGroupBox.Text = "Mosaic";
			// 
			// Mosaic16RadioButton
			// 
			this.Mosaic16RadioButton.Image = null;
			this.Mosaic16RadioButton.Location = new System.Drawing.Point(8, 96);
			this.Mosaic16RadioButton.Name = "Mosaic16RadioButton";
			this.Mosaic16RadioButton.Size = new System.Drawing.Size(96, 16);
			this.Mosaic16RadioButton.TabIndex = 3;
			this.Mosaic16RadioButton.Text = "Mosaic 16";
			this.Mosaic16RadioButton.CheckedChanged += new System.EventHandler(this.Mosaic16RadioButton_CheckedChanged);
			// 
			// Mosaic10RadioBtn
			// 
			this.Mosaic10RadioBtn.Image = null;
			this.Mosaic10RadioBtn.Location = new System.Drawing.Point(8, 72);
			this.Mosaic10RadioBtn.Name = "Mosaic10RadioBtn";
			this.Mosaic10RadioBtn.Size = new System.Drawing.Size(96, 16);
			this.Mosaic10RadioBtn.TabIndex = 2;
			this.Mosaic10RadioBtn.Text = "Mosaic 10";
			this.Mosaic10RadioBtn.CheckedChanged += new System.EventHandler(this.Mosaic10RadioBtn_CheckedChanged);
			// 
			// QuadRadioButton
			// 
			this.QuadRadioButton.Image = null;
			this.QuadRadioButton.Location = new System.Drawing.Point(8, 48);
			this.QuadRadioButton.Name = "QuadRadioButton";
			this.QuadRadioButton.Size = new System.Drawing.Size(88, 16);
			this.QuadRadioButton.TabIndex = 1;
			this.QuadRadioButton.Text = "Quad";
			this.QuadRadioButton.CheckedChanged += new System.EventHandler(this.QuadRadioButton_CheckedChanged);
			// 
			// RegularRadioBtn
			// 
			this.RegularRadioBtn.Image = null;
			this.RegularRadioBtn.Location = new System.Drawing.Point(8, 24);
			this.RegularRadioBtn.Name = "RegularRadioBtn";
			this.RegularRadioBtn.Size = new System.Drawing.Size(96, 16);
			this.RegularRadioBtn.TabIndex = 0;
			this.RegularRadioBtn.Text = "Normal";
			this.RegularRadioBtn.CheckedChanged += new System.EventHandler(this.RegularRadioBtn_CheckedChanged);
			// 
			// DecodersComponent
			// 
			this.DecodersComponent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DecodersComponent.InnerPanelCount = 0;
			this.DecodersComponent.Location = new System.Drawing.Point(176, 0);
			this.DecodersComponent.Name = "DecodersComponent";
			this.DecodersComponent.PanelCount = 0;
			this.DecodersComponent.Size = new System.Drawing.Size(480, 600);
			this.DecodersComponent.TabIndex = 28;
			this.DecodersComponent.PanelMouseDown += new PanelsComponent.PanelsComponent.MouseDownEventHandler(this.DecodersComponent_PanelMouseDown);
			this.DecodersComponent.PanelDoubleClicked += new PanelsComponent.PanelsComponent.PanelDoubleClickedEventHandler(this.DecodersComponent_PanelDoubleClicked);
			// 
			// MX16DecodersForm
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.MainDecoderInfoPanel);
			this.Controls.Add(this.DecodersComponent);
			this.Name = "MX16DecodersForm";
			this.Size = new System.Drawing.Size(656, 600);
			this.MainDecoderInfoPanel.ResumeLayout(false);
			this.DecoderInfoPanel.ResumeLayout(false);
			this.CCGroupBox.ResumeLayout(false);
			this.TTXGroupBox.ResumeLayout(false);
			this.TimingFiltersGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).EndInit();
			this.QuadGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refreshes the unit from the device, requesting the decoder, output and status packs in
		/// turn. Each request is sent only if the previous one succeeded, and the first failure
		/// marks the unit not connected. Each reply is read from the request's DataPack after the
		/// send returns.
		/// </summary>
		public void
		GotSelected()
		{
			DecoderMX4_16_RequestMessage DecoderRequest = new DecoderMX4_16_RequestMessage();
			OutputMXRequestMessage OutputRequest = new OutputMXRequestMessage();
			StatusMXRequestMessage StatusRequest = new StatusMXRequestMessage();
			if (!this.Unit.Communicator.SendMXMessage(DecoderRequest, this.Unit.Alias, false))
			{
				this.Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				// The panels are rebuilt from the decoder reply before the output request goes
				// out.
				this.Unit.LoadFromDecoderDataPack(DecoderRequest.DataPack);
				ProjectEntireDecoderDataPackToUI(DecoderRequest.DataPack);
				if (!this.Unit.Communicator.SendMXMessage(OutputRequest, this.Unit.Alias, false))
				{
					this.Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
				}
				else
				{
					this.m_Unit.LoadFromOutputDataPack(OutputRequest.DataPack);
					if (!this.Unit.Communicator.SendMXMessage(StatusRequest, this.Unit.Alias, false))
					{
						this.Unit.Connected = false;
						m_ConnectionLossHandler.HandleConnectionLoss();
					}
					else
					{
						this.Unit.LoadFromStatusDataPack(StatusRequest.DataPack);
						ProjectStatusDataPackToUI(StatusRequest.DataPack);
						// The screen type is projected last, after the alarms; checking its radio
						// button can switch the layout through SwitchToMode.
						ProjectScreenTypeToUI(OutputRequest.DataPack.ScreenType);
					}
				}
			}
		}

		/// <summary>
		/// Returns the stored form type, which starts as unknown.
		/// </summary>
		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}
	}
}
