/*
 * Models one remote MX unit. It keeps the unit's alias, IP, enabled flag and QPSK-redundancy flag.
 * It asks the unit for its configuration and state through an MXCommunicator, stores each reply's
 * data pack in a field, and can send those stored packs back. ConnectionInits drives loading: it
 * reads the config pack first, because nearly every later loader casts m_HwSwConfig to
 * MX1_2_ConfigDataPack or tests its CardType, then reads the status, then runs either the MX1_2 or
 * the MX4_16 loaders. Each status result goes through LoadFromStatusDataPack, which updates
 * stable/unstable counts, reloads flagged parts, shows a popup on new alarms and logs alarm
 * changes; identity and full configuration are saved to DataNodeFolders, with side files for
 * inputs and mux data.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using CustomUIControls;
using BasicDataNode;

namespace MXFramework
{
    /// <summary>
    /// Represents one unit of the MX
    /// </summary>
    public class MXUnit : IDisposable
    {
        #region Save/Load Private Constants...
        /// <summary>
        /// Item names written by SaveToDataNode and looked up by name in LoadFromDataNode, so
        /// renaming any of them stops earlier saved files from supplying that value.
        /// </summary>
        private const string KMXUnitNodeName = "MXUnit";
        private const string KMXUnitNameNodeName = "Name";
	    private const string KMXQPSKRedundancyEnabled = "QPSKRedundancy";
        private const string KMXUnitIPAddressNodeName = "IPAddress";
        private const string KMXUnitEnabledNodeName = "Enabled";
        
        /// <summary>
        /// Folder names that group each decoder's and each receiver's packs in
        /// SaveConfigurationToDataNode; LoadConfigurationFromDataNode finds them again with
        /// GetSubFoldersByName under the same names.
        /// </summary>
        private const string KMXUnitConfigNodeName = "MXUnitConfig";
        private const string KMXDecoderConfigNodeName = "DecoderConfig";
        private const string KMXOutputConfigNodeName = "OutputConfig";
        private const string KMXReceiverConfigNodeName = "ReceiverConfig";

        /// <summary>
        /// Item holding the card type as integer text; LoadConfigurationFromDataNode reads it to
        /// choose its branch, so a saved configuration is restored by the card type it was saved
        /// with, not the live one.
        /// </summary>
        private const string KMXUnitType = "UnitType";

        private const string KMXCamConfigNodeName = "CamConfig";
        #endregion

        #region Private Members...
        /// <summary>
        /// Decoder collection of this unit
        /// </summary>
        private MXDecoderCollection m_Decoders;
        /// <summary>
        /// Storage behind the private m_Connected property below; connection state is read and
        /// written through that property everywhere else.
        /// </summary>
        private bool m_m_Connected = false;
        /// <summary>
        /// Consecutive status loads without alarms; LoadFromStatusDataPack resets it on any missing
        /// or alarmed status and stops it at 255 so the byte does not wrap.
        /// </summary>
        private byte m_StableCount = 0;
        /// <summary>
        /// Consecutive status loads that were missing (null) or carried an alarm; reset by an
        /// alarm-free status and stopped at 255.
        /// </summary>
        private byte m_UnStableCount = 0;
        /// <summary>
        /// Indicates if this unit got replaced wiht another unit
        /// </summary>
        private bool m_Replaced = false;
        /// <summary>
        /// Indicates that this unit is being replaced
        /// </summary>
        private bool m_Replacing = false;
        /// <summary>
        /// The IP of the unit that is replacing this one
        /// </summary>
        private string m_ReplacingIP = "";
        /// <summary>
        /// Alias of the unit
        /// </summary>
        private string m_Alias;
        /// <summary>
        /// IP Address of the unit
        /// </summary>
        private string m_IP;
		/// <summary>
        /// Indicates that the unit has a QPSK Redundant card
        /// </summary>
        private bool m_QPSKRedundancy = false;
        /// <summary>
        /// Indicates that we want to use this unit or not.
        /// </summary>
        private bool m_Enabled;
        /// <summary>
        /// Indicates that we are in the middle of connecting, so if the user tried to connect
        /// again, ignore it.
        /// </summary>
        private bool m_Connecting;
        /// <summary>
        /// The unit communicator, to pass information to and from
        /// </summary>
        private MXCommunicator m_Communicator;
        /// <summary>
        /// A utility form to tell the user tghat we have a new error
        /// </summary>
        private TaskbarNotifier taskbarNotifier1;

        // The following structs are loaded according to the card

        // This one is common to both 4/16 and 1/2
        private string[] m_GeneralAlarms;

        // These are common to both 4/16 and 1/2
        private MXConfigDataPack m_HwSwConfig;
        /// <summary>
        /// Latest status pack, or null after a failed status request or UnitDisconnected;
        /// LoadFromStatusDataPack compares each incoming pack against it before replacing it.
        /// </summary>
        private MXStatusDataPack m_Status;

        // These are common for 4/16
        private MXDecoderDataPack m_DecoderDataPack;
        /// <summary>
        /// Copied out of the decoder pack in LoadFromDecoderDataPack; for MX4_16 cards the whole
        /// m_DecoderDataPack is what gets saved and sent back.
        /// </summary>
        private MXASIPacketLengthType[] m_PacketLength;
        private MXInputType[] m_CAMInput;
        private MXTSOutSrcType m_TSOutSource;

        /// <summary>
        /// Set together in LoadFromOutputDataPack; SaveToOutputDataPack returns the whole pack.
        /// </summary>
        private MXOutputDataPack m_OutputDataPack;
        private MXGenLockType m_GenLock;
        private MXScreenType m_ScreenType;
        /// <summary>
        /// Built only at the end of a completed MX1_2 branch of ConnectionInits, so it stays null
        /// for MX4_16 cards and for connections that stop early.
        /// </summary>
        private MXBoardInputs m_BoardInputs = null;
        #endregion

        #region Communication Private Members...
        /// <summary>
        /// The unit connection status
        /// </summary>
        private bool m_Connected
        {
            // ConnectionInits, both send methods and the public Connected setter all change
            // connection state through this property.
            get
            {
                return m_m_Connected;
            }
            set
            {
                m_m_Connected = value;
            }
        }
        #endregion

		#region Save Load Private Member
		/// <summary>
        /// Setting the serializer
        /// </summary>
        private XmlSerializer xmlSerialiazer = new XmlSerializer(
					typeof(System.Collections.ArrayList), 
					new Type[]{
							   typeof(GuiQpskGet),
							   typeof(GuiAsiGet),
							   typeof(GuiIPGet),
							   typeof(GuiDVBGet),
							   typeof(GuiQAMGet),
							   typeof(GuiDVBTGet),
                               typeof(MX1_2_DVBS2AdvancedDataPack)
							  } );
		#endregion

        #region MX1_2 Specific members..
        /// <summary>
        /// One advanced DVB-S2 pack for the whole unit. Each DVB-S2 receiver loaded in
        /// LoadMX1_2_Receiver replaces it, and every DVB-S2 receiver sent back is followed by this
        /// same pack.
        /// </summary>
        private MX1_2_DVBS2AdvancedDataPack m_DVBS2AdvancedDataPack;
        /// <summary>
        /// MX4_16 loading leaves exactly one entry here, because LoadFromReceiverDataPack clears
        /// before adding. MX1_2 loading adds one entry per input whose HwInputType is not
        /// HW_INPUT_NONE, in input order.
        /// </summary>
        private MXReceiverCollection m_Receiver = new MXReceiverCollection();
        /// <summary>
        /// Indexed by CAM slot 0..3, matching the fixed loop in LoadMX1_2_Cam; slots whose CAMCfg
        /// flag is false stay null, which both send methods check before sending.
        /// </summary>
        private MX1_2_CamDataPack[] m_CamDataPack = new MX1_2_CamDataPack[4];
        /// <summary>
        /// Four slots, but LoadMX1_2_TSOut fills only slots 0 and 1 unless the card is
        /// MX1_2_8_BB_ASI, which uses all four.
        /// </summary>
        private MX1_2_TSOutDataPack[] m_TSOutDataPack = new MX1_2_TSOutDataPack[4];
        /// <summary>
        /// Two serial data channels. Both constructors put an empty pack in every slot, so channels
        /// whose SerialType is GUI_RS_NONE still hold a pack after loading.
        /// </summary>
        private MX1_2_PrivateDataDataPack[] m_PrvDataDataPack = new MX1_2_PrivateDataDataPack[2];
        /// <summary>
        /// Indexed from 0 up to the config's IpOutEnabled count when loading, saving and restoring,
        /// so that count has to stay within these two slots.
        /// </summary>
        private MX1_2_IPOutputDataPack[] m_IPOutputDataPack = new MX1_2_IPOutputDataPack[2];
        /// <summary>
        /// Main network settings (netId 0). The streaming pack below is refreshed from the unit
        /// only when the config reports a second NIC; otherwise it keeps this empty initial pack.
        /// </summary>
        private MX1_2_IPConfigDataPack m_IPConfigDataPack = new MX1_2_IPConfigDataPack();
        private MX1_2_IPConfigDataPack m_IPStreamingConfigDataPack = new MX1_2_IPConfigDataPack();
        /// <summary>
        /// Three slots, one for each channel requested in LoadMX1_2_MCDBISS.
        /// </summary>
        private MX1_2_MCDBISSDataPack[] m_MCDBISSDataPack = new MX1_2_MCDBISSDataPack[3];        
        private MXMCDDataPack m_MCD;
        /// <summary>
        /// Root element of the unit's mux XML, fetched over HTTP in LoadMuxData or read back from
        /// the .mux.xml side file; null until one of those succeeds.
        /// </summary>
        private XmlNode m_MuxData = null;
        private MX1_2_GenlockDataPack m_GenLockDataPack;
        /// <summary>
        /// True until the first LoadFromStatusDataPack call, which passes it to
        /// MXLogger.AddUnitAlarms and then clears it for the rest of this object's life.
        /// </summary>
        private bool m_FirstStatusConnect = true;
        #endregion

        #region Unit Constructors
        #region MXUnit(string Alias, string IP)
        /// <summary>
        /// Creates a new unit by these defenitions
        /// </summary>
        /// <param name="Alias">Alias of the unit</param>
        /// <param name="IP">IP address of the unit</param>
        public MXUnit(string Alias, string IP)
        {
            // The collection has to exist before any loader runs, because the decoder loaders
            // clear and refill it rather than creating it.
            m_Decoders = new MXDecoderCollection();

            this.m_Alias = Alias;
            this.m_IP = IP;
            // New units start enabled; the DataNode constructor takes this flag from the saved
            // node instead.
            this.m_Enabled = true;
            // LoadFromConfigFile returns true without reading or changing anything, so this call
            // has no effect on the new unit.
            LoadFromConfigFile();

            // The communicator is built here from the m_IP value stored just above; assigning the
            // IP property later only stores a new string and does not rebuild it.
            m_Communicator = new MXCommunicator(this.m_IP, 2901);

            // Popup used by LoadFromStatusDataPack when a status brings alarms that were absent
            // from the previous one.
            taskbarNotifier1 = new TaskbarNotifier();
            // Skin images come from MXGlobalBitmaps here, while the DataNode constructor loads
            // them from files; the same colour value is passed with both images.
            taskbarNotifier1.SetBackgroundBitmap((System.Drawing.Image)MXGlobalBitmaps.TaskbarNotifierSkinBitmap, System.Drawing.Color.FromArgb(255, 0, 255));
            taskbarNotifier1.SetCloseBitmap((System.Drawing.Image)MXGlobalBitmaps.TaskbarNotifierCloseBitmap,
                (System.Drawing.Color.FromArgb(255, 0, 255)), new System.Drawing.Point(127, 8));
            // Fixed pixel rectangles for the popup's title and message text; the close image is
            // placed at (127, 8).
            taskbarNotifier1.TitleRectangle = new System.Drawing.Rectangle(40, 9, 70, 25);
            taskbarNotifier1.ContentRectangle = new System.Drawing.Rectangle(8, 41, 133, 68);
            // The popup only displays: no selection rectangle, clicks on its content are ignored,
            // and hovering does not keep it open.
            taskbarNotifier1.EnableSelectionRectangle = false;
            taskbarNotifier1.KeepVisibleOnMousOver = false;
            taskbarNotifier1.ContentClickable = false;
			// Puts an empty pack in each private data slot so the slots are non-null before
			// LoadMX1_2_PrivateData runs.
			for(byte i = 0; i < m_PrvDataDataPack.Length;i++)
				m_PrvDataDataPack[i] = new MX1_2_PrivateDataDataPack();
        }
        #endregion

        #region MXUnit(DataNodeFolder ...)
        /// <summary>
        /// Createsa new unit from a DataNodeFolder course.
        /// </summary>
        /// <param name="UnitNode">The node containing the info to create this unit from.</param>
        public MXUnit(DataNodeFolder UnitNode)
        {
            // Same setup as the other constructor, except that alias, IP, enabled and QPSK
            // redundancy come from UnitNode.
            m_Decoders = new MXDecoderCollection();
            // Has to run before the communicator is created two lines down, since the communicator
            // is built from the m_IP this call sets.
            LoadFromDataNode(UnitNode);
            LoadFromConfigFile();
            this.m_Communicator = new MXCommunicator(this.m_IP, 2901);

            taskbarNotifier1 = new TaskbarNotifier();
            // Skin files are read from the current working directory; the Bitmap constructor
            // throws if NewSkin.bmp or close.bmp cannot be opened, and then no unit is created.
            taskbarNotifier1.SetBackgroundBitmap((System.Drawing.Image)new System.Drawing.Bitmap(Path.Combine(Directory.GetCurrentDirectory(), "NewSkin.bmp")), System.Drawing.Color.FromArgb(255, 0, 255));
            taskbarNotifier1.SetCloseBitmap((System.Drawing.Image)new System.Drawing.Bitmap(Path.Combine(Directory.GetCurrentDirectory(), "close.bmp")),
                (System.Drawing.Color.FromArgb(255, 0, 255)), new System.Drawing.Point(127, 8));
            taskbarNotifier1.TitleRectangle = new System.Drawing.Rectangle(40, 9, 70, 25);
            taskbarNotifier1.ContentRectangle = new System.Drawing.Rectangle(8, 41, 133, 68);
            taskbarNotifier1.EnableSelectionRectangle = false;
            taskbarNotifier1.KeepVisibleOnMousOver = false;
            taskbarNotifier1.ContentClickable = false;
			for(byte i = 0; i < m_PrvDataDataPack.Length;i++)
				m_PrvDataDataPack[i] = new MX1_2_PrivateDataDataPack();

        }
        #endregion

        #endregion

        #region Private Functions
        /// <summary>
        /// Returns the 1-based position of input InputNum among the QPSK inputs: start at 1 and add
        /// one for each QPSK input with a lower index. Example: HwInputType [QPSK, ASI, QPSK] with
        /// InputNum 2 gives 1 + 1 = 2, and InputNum 0 gives 1. Needs an MX1_2_ConfigDataPack as the
        /// config; the receiver methods below use it to number QPSK receiver logs.
        /// </summary>
        public int GetQPSKID(int InputNum)
        {
            int i = 1;
            for (int q = 0; q < InputNum; q++)
                if (((MX1_2_ConfigDataPack)m_HwSwConfig).HwInputType[q] == MX1_2_InputType.HW_INPUT_QPSK)
                    i++;
            return i;
        }
        /// <summary>
        /// True when the unit's software version in SwVersion[0..2] is below 3.3.23, comparing the
        /// first, then the second, then the third part. Examples: 4.0.0 and 3.4.0 return false at
        /// the first two tests, 3.3.23 returns false at the third, and 3.3.22 or 2.9.99 fall
        /// through to true. ConnectionInits skips private data and IP config loading when this is
        /// true.
        /// </summary>
        public bool OldVersion()
        {
            if (((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[0] > 3)
                return false;
			else if (((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[0] == 3 && ((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[1] > 3)
                return false;
            else if (((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[0] == 3 && ((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[1] == 3 && ((MX1_2_ConfigDataPack)m_HwSwConfig).SwVersion[2] >= 23)
                return false;
            else
                return true;
        }
		#region StringToBool(string boolean)...
		/// <summary>
        /// Converts from string to boolean
        /// </summary>
        /// <param name="boolean">A stirng representing a boolean</param>
        /// <returns>The boolean representation of it</returns>
        private bool StringToBool(string boolean)
        {
            // Only "0" and the empty string map to false. Any other text, including "false" and a
            // null reference, maps to true.
            if (boolean == "0")
                return false;
            else if(boolean == "")
                return false;
            else
                return true;
        } 
        #endregion
        #region BoolToString(bool boolean)...
		/// <summary>
        /// Converts from boolean to string
        /// </summary>
        /// <param name="boolean">A boolean we want to convert</param>
        /// <returns>A string representation of the boolean</returns>
        private string BoolToString(bool boolean)
        {
            // Writes the two values StringToBool reads back unchanged: false as "0" and true as
            // "1".
            if (!boolean)
                return "0";
            else
                return "1";
        } 
		#endregion

        #region StatusDataPacksDifferent(MXStatusDataPack DataPack1, MXStatusDataPack DataPack2)...
        /// <summary>
        /// Compares only the alarm lists of two status packs; other fields are ignored. Lists are
        /// compared position by position, so the same alarms in another order count as different.
        /// The decoder loop walks DataPack1.DecAlarms and indexes DataPack2.DecAlarms with the same
        /// index, so both DecAlarms arrays must have the same length. LoadFromStatusDataPack uses
        /// the result to decide whether to log.
        /// </summary>
        private bool StatusDataPacksDifferent(MXStatusDataPack DataPack1, MXStatusDataPack DataPack2)
        {
            // Exactly one missing pack counts as a change, for example a failed status request
            // following a good one.
            if (DataPack1 == null && DataPack2 != null || DataPack1 != null && DataPack2 == null)
                return true;
            // Both missing: nothing to compare, so no change.
            if (DataPack1 == null && DataPack2 == null)
                return false;
            if (DataPack1.GenAlarms.Count != DataPack2.GenAlarms.Count)
                return true;
            for (int i = 0; i < DataPack1.GenAlarms.Count; i++)
                if (DataPack1.GenAlarms[i] != DataPack2.GenAlarms[i])
                    return true;
            // Each decoder's alarm list has to match in count and at every position.
            for (int i = 0; i < DataPack1.DecAlarms.Length; i++)
            {
                if (DataPack1.DecAlarms[i].Count != DataPack2.DecAlarms[i].Count)
                    return true;
                for (int j = 0; j < DataPack1.DecAlarms[i].Count; j++)
                    if (DataPack1.DecAlarms[i][j] != DataPack2.DecAlarms[i][j])
                        return true;
            }

            return false;
        }
        #endregion

        #region StatusDataPackHasNewErrors(MXStatusDataPack NewDataPack, MXStatusDataPack OldDataPack)...

        /// <summary>
        /// True only when the new pack brings alarms the old one lacked; alarms that cleared do not
        /// count. Losing the status (new null, old present) counts as a new error, so a failed poll
        /// also raises the popup. Example: old general alarms [A, B], new [B, C]: the counts are
        /// equal, but C is not among the old alarms, so the result is true. New [A] against old [A,
        /// B] gives false.
        /// </summary>
        private bool StatusDataPackHasNewErrors(MXStatusDataPack NewDataPack, MXStatusDataPack OldDataPack)
        {
            // Treat the case where one or more of our data packs is null...
            if (NewDataPack == null && OldDataPack != null)
                return true;
            // Both missing means nothing new. Past this point NewDataPack is non-null, because the
            // null-new case has already returned.
            if (NewDataPack == null && OldDataPack == null)
                return false;
            // If no errors, simply exit....
            if (!NewDataPack.AlarmPresent)
                return false;
            // If none existent, and we have errors...
            if (NewDataPack != null && OldDataPack == null)
                return true;
            // If we have more errors now...
            if (NewDataPack.GenAlarms.Count > OldDataPack.GenAlarms.Count)
                return true;
            // Check if we have more errors on the decoder...
            for (int i = 0; i < NewDataPack.DecAlarms.Length; i++)
                if (NewDataPack.DecAlarms[i].Count > OldDataPack.DecAlarms[i].Count)
                    return true;
            // Now, check if any of the errors is different...
            for (int e = 0; e < NewDataPack.GenAlarms.Count; e++)
            {
                // Linear search of the old general alarms for this new one, stopping at the first
                // match.
                bool Found = false;
                for (int f = 0; f < OldDataPack.GenAlarms.Count && !Found; f++)
                {
                    if (NewDataPack.GenAlarms[e] == OldDataPack.GenAlarms[f])
                        Found = true;
                }
                // A new alarm with no equal entry in the old list is reported at once.
                if (!Found)
                {
                    return true;
                }
            }
            // The same membership test per decoder, comparing a decoder's new alarms only with
            // that decoder's old alarms, so OldDataPack.DecAlarms needs at least as many entries
            // as NewDataPack.DecAlarms.
            for (int i = 0; i < NewDataPack.DecAlarms.Length; i++)
            {
                for (int e = 0; e < NewDataPack.DecAlarms[i].Count; e++)
                {
                    bool Found = false;
                    for (int f = 0; f < OldDataPack.DecAlarms[i].Count && !Found; f++)
                    {
                        if (NewDataPack.DecAlarms[i][e] == OldDataPack.DecAlarms[i][f])
                            Found = true;
                    }
                    if (!Found)
                    {
                        return true;
                    }
                }
            }
            // Every alarm in the new pack was already present in the old one.
            return false;
        }

        #endregion

        #region RefreshStatus(MX1_2_StatusDataPack Status)...
        /// <summary>
        /// Refresh the different parameters according to the status
        /// </summary>
        /// <param name="Status">The status packet</param>
        private void RefreshStatus(MX1_2_StatusDataPack Status)
        {
            // Each refresh flag in the status triggers a silent reload of only that part, in the
            // order receiver, CAM, video, audio, display, MCD. The loaders' boolean results are
            // ignored. LoadMX1_2_Receiver and LoadMX1_2_MCD wrap exceptions and rethrow them, so
            // those reach the caller of LoadFromStatusDataPack.
            if (Status.InputRefresh)
                LoadMX1_2_Receiver(true);
            if (Status.CAMRefresh)
                LoadMX1_2_Cam(true);
            if (Status.VideoRefresh)
                LoadMX1_2_Video(true);
            if (Status.AudioRefresh)
                LoadMX1_2_Audio(true);
            if (Status.DisplayRefresh)
                LoadMX1_2_Display(true);
            if (Status.MCDRefresh)
                LoadMX1_2_MCD(true);
        }
        #endregion
        #region ClearStatus()...
        /// <summary>
        /// Passing null runs the full status path: the stable count resets, the unstable count
        /// rises, the popup may appear, and the change is logged if a status was held before.
        /// </summary>
        private void ClearStatus()
        {
            LoadFromStatusDataPack(null);
        }
        #endregion
        #region LoadFromConfigFile()...
        /// <summary>
        /// Loads more config that cannot be loaded from the mx itself
        /// </summary>
        /// <returns></returns>
        private bool LoadFromConfigFile()
        {
            // Succeeds without reading anything.
            return true;
        }
        #endregion

        #region LoadMcdInfo()...
        /// <summary>
        /// Loads information from the MCD card
        /// </summary>
        /// <returns></returns>
        private bool LoadMcdInfo()
        {
            try
            {
                // One request object is sent twice, first for slot 0 and then with SlotID set to
                // 1. Only the pack as it stands after the second reply reaches
                // LoadFromMCDDataPack. A failed send returns false, while exceptions are wrapped
                // and rethrown.
                MCDMX4_16_RequestMessage MCDMX4_16_RequestMessageObj = new MCDMX4_16_RequestMessage(0);
                if (!m_Communicator.SendMXMessage(MCDMX4_16_RequestMessageObj, m_Alias, false))
                    return false;

                MCDMX4_16_RequestMessageObj.DataPack.SlotID = 1;
                if (!m_Communicator.SendMXMessage(MCDMX4_16_RequestMessageObj, m_Alias, false))
                    return false;

                LoadFromMCDDataPack(MCDMX4_16_RequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load MCD Info", e);
            }
            return true;
        }
        #endregion

        #region LoadDecodersInfo()...
        /// <summary>
        /// Loads the info of all decoders of this unit
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadDecodersInfo()
        {
            try
            {
                DecoderMX4_16_RequestMessage DecoderMX4_16_RequestMessageObj = new DecoderMX4_16_RequestMessage();
                if (!m_Communicator.SendMXMessage(DecoderMX4_16_RequestMessageObj, m_Alias, false))
                    return false;

                // The decoder list is rebuilt from the reply's decoder count, named from "Decoder
                // 1", before LoadFromDecoderDataPack runs. That method fills only as many decoders
                // as the list already holds, so the list has to be rebuilt first.
                m_Decoders.ClearDecoderList();
                for (int i = 0; i < DecoderMX4_16_RequestMessageObj.DataPack.Decoders.Count; i++)
                    m_Decoders.AddDecoder(new MXDecoder("Decoder " + (i + 1).ToString()));

                LoadFromDecoderDataPack(DecoderMX4_16_RequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Decoder Info", e);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_Receiver()...
        /// <summary>
        /// Loads the receiver info
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadMX1_2_Receiver(bool Silent)
        {
            try
            {
                // Receivers are cleared before any request, so a failure partway leaves only the
                // inputs loaded before it.
                ClearReceiverDataPack();

                // One request per hardware input slot, passing the index and its type so the reply
                // belongs to that input.
                for (int i = 0; i < ((MX1_2_ConfigDataPack)m_HwSwConfig).HwInputType.Length; i++)
                {
                    //Added to fix MPEG+I problem
                    if (((MX1_2_ConfigDataPack)m_HwSwConfig).HwInputType[i] != MX1_2_InputType.HW_INPUT_NONE)
                    {
                        ReceiverMX1_2_RequestMessage ReceiverMX1_2_RequestMessageObj
                            = new ReceiverMX1_2_RequestMessage(i,
                            ((MX1_2_ConfigDataPack)m_HwSwConfig).HwInputType[i]);
                        // A failed request ends the whole load, except for a DVB-S2 input, which
                        // is asked once more with the silent flag off before giving up.
                        if (!m_Communicator.SendMXMessage(ReceiverMX1_2_RequestMessageObj, m_Alias, Silent))
                        {
                            //Have to retry as Genlock card registers as MPEG card first time
                            if (MX1_2_InputType.HW_INPUT_DVB_S2 != ((MX1_2_ConfigDataPack)m_HwSwConfig).HwInputType[i])
                                return false;
                            if (!m_Communicator.SendMXMessage(ReceiverMX1_2_RequestMessageObj, m_Alias, false))
                                return false;
                        }
                        // Appended in input order; AddReceiverDataPack may also write a QPSK
                        // receiver log.
                        AddReceiverDataPack(ReceiverMX1_2_RequestMessageObj.DataPack);

                        // Tested on the type in the reply rather than in the config. Each DVB-S2
                        // receiver triggers an advanced-settings request, and each reply replaces
                        // the single m_DVBS2AdvancedDataPack.
                        if (MX1_2_InputType.HW_INPUT_DVB_S2 == ReceiverMX1_2_RequestMessageObj.DataPack.InputType)
                        {
                            DVBS2AdvancedMX1_2_RequestMessage DVBS2AdvancedMX1_2_RequestMessage =
                                new DVBS2AdvancedMX1_2_RequestMessage();
                            if (!m_Communicator.SendMXMessage(DVBS2AdvancedMX1_2_RequestMessage, m_Alias, Silent))
                            {
                                return false;
                            }
                            AddDVBs2AvdancedDataPack(DVBS2AdvancedMX1_2_RequestMessage.DataPack);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Reciever", e);
            }
            return true;
        }
        #endregion

        #region LoadMX4_16_Receiver()...
        /// <summary>
        /// Loads the input info
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadMX4_16_Receiver()
        {
            try
            {
                // MX4_16 cards send all receiver data in one reply, and LoadFromReceiverDataPack
                // replaces the whole collection with it.
                ReceiverMX4_16_RequestMessage ReceiverRequestMessageObj = new ReceiverMX4_16_RequestMessage();
                if (!m_Communicator.SendMXMessage(ReceiverRequestMessageObj, m_Alias, false))
                    return false;

                LoadFromReceiverDataPack(ReceiverRequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Reciever", e);
            }
            return true;
        }
        #endregion
        #region LoadUnitConfig()...
        /// <summary>
        /// Loads the unit configuration
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadUnitConfig()
        {
            try
            {
                // Has to be the first load after connecting, because almost every other loader and
                // both send methods read or cast m_HwSwConfig.
                ConfigMXRequestMessage ConfigMXRequestMessageObj = new ConfigMXRequestMessage();
                if (!this.Communicator.SendMXMessage(ConfigMXRequestMessageObj, this.m_Alias, false))
                    return false;

                this.LoadFromConfigDataPack(ConfigMXRequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Unit Config", e);
            }
            return true;
        }
        #endregion
        #region LoadUnitStatus(bool Silent)...
        /// <summary>
        /// Loads the unit status
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadUnitStatus(bool Silent)
        {
            try
            {
                StatusMXRequestMessage StatusMXRequestMessageObj = new StatusMXRequestMessage();
                // On failure the held status is dropped through ClearStatus, which counts as an
                // unstable poll, before returning false.
                if (!this.Communicator.SendMXMessage(StatusMXRequestMessageObj, m_Alias, Silent))
                {
                    this.ClearStatus();
                    return false;
                }

                this.LoadFromStatusDataPack(StatusMXRequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Unit Status", e);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_Decoders(bool Silent)...
        /// <summary>
        /// Loads the decoders info
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        private bool LoadMX1_2_Decoders(bool Silent)
        {
            try
            {
                // The list is cleared first and refilled along with the requests. A failed request
                // returns with only the decoders added so far, and none of the collected packs
                // reach LoadFromDecoderDataPack.
                m_Decoders.ClearDecoderList();
                DecoderMX1_2_RequestMessage DecoderMX1_2_RequestMessageObj;
                // Collects the individual replies so LoadFromDecoderDataPack can hand them to the
                // decoders by position.
                MXDecoderDataPack DecoderDataPack = new MXDecoderDataPack();

                // These four card types are treated as one decoder with id 0, named "Decoder 1".
                // Other types request NumberOfDecoders decoders from id 0 upward, named from
                // "Decoder 0".
                if (m_HwSwConfig.CardType == MXCardType.MX1_2_8ASI ||
                    m_HwSwConfig.CardType == MXCardType.MX1_2_8IP ||
                    m_HwSwConfig.CardType == MXCardType.MX1_2_8TS_Genlock ||
                    m_HwSwConfig.CardType == MXCardType.MX1_2_8TS)
                {
                    DecoderMX1_2_RequestMessageObj = new DecoderMX1_2_RequestMessage();
                    DecoderMX1_2_RequestMessageObj.DataPack.DecoderId = 0;
                    if (!this.Communicator.SendMXMessage(DecoderMX1_2_RequestMessageObj, Alias, Silent))
                        return false;
                    DecoderDataPack.Decoders.AddDecoderInfo(DecoderMX1_2_RequestMessageObj.DataPack);
                    m_Decoders.AddDecoder(new MXDecoder("Decoder 1"));
                }
                else
                {
                    for (byte i = 0; i < ((MX1_2_ConfigDataPack)m_HwSwConfig).NumberOfDecoders; i++)
                    {
                        DecoderMX1_2_RequestMessageObj = new DecoderMX1_2_RequestMessage();
                        DecoderMX1_2_RequestMessageObj.DataPack.DecoderId = i;
                        if (!this.Communicator.SendMXMessage(DecoderMX1_2_RequestMessageObj, Alias, Silent))
                            return false;
                        // Every successful reply adds both a decoder and its pack, keeping list
                        // position i and pack position i for the same decoder.
                        m_Decoders.AddDecoder(new MXDecoder("Decoder " + i.ToString()));
                        DecoderDataPack.Decoders.AddDecoderInfo(DecoderMX1_2_RequestMessageObj.DataPack);

                    }
                }
                // Hands each decoder its DecoderInfo from the collected packs, by position.
                LoadFromDecoderDataPack(DecoderDataPack);

                return true;
            }
            catch
            {
                // Any exception becomes a plain false, unlike the MX4_16 loaders, which wrap and
                // rethrow.
                return false;
            }
        }
        #endregion

        #region LoadMX1_2_IPConfig(bool Silent)...
        private bool LoadMX1_2_IPConfig(bool Silent)
        {
            try
            {
                IPConfigMX1_2_RequestMessage IPConfigMX1_2_RequestMessageObj = new IPConfigMX1_2_RequestMessage();
                // netId 0 fills the main IP config. netId 1 is requested only when the config
                // reports SecondNIC, and its reply goes into the streaming config.
                IPConfigMX1_2_RequestMessageObj.DataPack.netId = 0;
                if (!this.Communicator.SendMXMessage(IPConfigMX1_2_RequestMessageObj, Alias, Silent))
                {
                    return false;
                }
                LoadFromIPConfigDataPack(IPConfigMX1_2_RequestMessageObj.DataPack);
                if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).SecondNIC)
                {
                    IPConfigMX1_2_RequestMessageObj = new IPConfigMX1_2_RequestMessage();
                    IPConfigMX1_2_RequestMessageObj.DataPack.netId = 1;
                    if (!this.Communicator.SendMXMessage(IPConfigMX1_2_RequestMessageObj, Alias, Silent))
                    {
                        return false;
                    }
                    this.LoadFromIPStreamingConfigDataPack(IPConfigMX1_2_RequestMessageObj.DataPack);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region LoadMX1_2_Cam(bool Silent)...
        private bool LoadMX1_2_Cam(bool Silent)
        {
            try
            {
                CamMX1_2_RequestMessage CamMX1_2_RequestMessageObj;
                // Fixed four slots, so CAMCfg needs at least four flags. Slot index i is both the
                // request argument and the storage index.
                for (byte i = 0; i < 4; i++)
                {
                    if (((MX1_2_ConfigDataPack)m_HwSwConfig).CAMCfg[i])
                    {
                        CamMX1_2_RequestMessageObj = new CamMX1_2_RequestMessage(i);
                        if (!this.Communicator.SendMXMessage(CamMX1_2_RequestMessageObj, Alias, Silent))
                            return false;
                        else
                            LoadFromCamDataPack(CamMX1_2_RequestMessageObj.DataPack, i);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region LoadAlarms()...
        /// <summary>
        /// Loads the unit alarms
        /// </summary>
        /// <returns>Returns if the funcion succeeded or not</returns>
        private bool LoadAlarms()
        {
            try
            {
                AlarmsMXRequestMessage AlarmsMXRequestMessageObj = new AlarmsMXRequestMessage();
                if (!this.Communicator.SendMXMessage(AlarmsMXRequestMessageObj, m_Alias, false))
                    return false;

                LoadFromAlarmDataPack(AlarmsMXRequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Alarms", e);
            }
            return true;
        }
        #endregion
        #region LoadOutputForAllDecoders()...
        /// <summary>
        /// Loads the output info for all decoders
        /// </summary>
        /// <returns></returns>
        private bool LoadOutputForAllDecoders()
        {
            try
            {
                OutputMXRequestMessage OutputMXRequestMessageObj = new OutputMXRequestMessage();

                if (!m_Communicator.SendMXMessage(OutputMXRequestMessageObj, m_Alias, false))
                    return false;

                // The output reply also carries genlock and screen type, which
                // LoadFromOutputDataPack copies out.
                LoadFromOutputDataPack(OutputMXRequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Output", e);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_Video(bool Silent)...
        /// <summary>
        /// Load Video Info...
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool LoadMX1_2_Video(bool Silent)
        {
            // One request per decoder, for video id 0, stored on that decoder. There is no try
            // block, so exceptions from the communicator reach the caller.
            VideoMX1_2_RequestMessage VideoMX1_2_RequestMessageObj;
            for (byte i = 0; i < this.Decoders.Count; i++)
            {
                VideoMX1_2_RequestMessageObj = new VideoMX1_2_RequestMessage();
                VideoMX1_2_RequestMessageObj.DataPack.DecoderId = i;
                VideoMX1_2_RequestMessageObj.DataPack.VideoId = 0;
                if (!this.Communicator.SendMXMessage(VideoMX1_2_RequestMessageObj, Alias, Silent))
                    return false;

                Decoders[i].VideoData = VideoMX1_2_RequestMessageObj.DataPack;
            }
            return true;
        }
        #endregion
        #region LoadMX1_2_Audio(bool Silent)...
        /// <summary>
        /// Load Audio Info...
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool LoadMX1_2_Audio(bool Silent)
        {
            byte AmntOfAudios;
            for (byte i = 0; i < this.Decoders.Count; i++)
            {
                // Counts the existing audio streams in this decoder's ChannelCfg entry (up to
                // two), then requests audio ids 0 up to that count. Example: both AudioExist flags
                // set gives requests for ids 0 and 1; only the first set gives id 0 alone.
                // ChannelCfg needs an entry for every decoder index.
                AmntOfAudios = 0;
                for (byte j = 0; j < 2; j++)
                    if (((MX1_2_ConfigDataPack)m_HwSwConfig).ChannelCfg[i].ChannAudio[j].AudioExist)
                        AmntOfAudios++;
                for (byte j = 0; j < AmntOfAudios; j++)
                {
                    AudioMX1_2_RequestMessage AudioMX1_2_RequestMessageObj;
                    AudioMX1_2_RequestMessageObj = new AudioMX1_2_RequestMessage();
                    AudioMX1_2_RequestMessageObj.DataPack.DecoderId = i;
                    AudioMX1_2_RequestMessageObj.DataPack.AudioId = j;

                    if (!this.Communicator.SendMXMessage(AudioMX1_2_RequestMessageObj, Alias, Silent))
                        return false;

                    Decoders[i].AudioData[j] = AudioMX1_2_RequestMessageObj.DataPack;
                }
            }
            return true;
        }
        #endregion
        #region LoadMX1_2_Display(bool Silent)...
        /// <summary>
        /// Load Display Info...
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool LoadMX1_2_Display(bool Silent)
        {
            DisplayMX1_2_RequestMessage DisplayMX1_2_RequestMessageObj;
            for (byte i = 0; i < this.Decoders.Count; i++)
            {
                // One request per decoder for display id 0, stored on that decoder.
                DisplayMX1_2_RequestMessageObj = new DisplayMX1_2_RequestMessage();
                DisplayMX1_2_RequestMessageObj.DataPack.DecoderId = i;
                DisplayMX1_2_RequestMessageObj.DataPack.DisplayId = 0;
                if (!this.Communicator.SendMXMessage(DisplayMX1_2_RequestMessageObj, Alias, Silent))
                    return false;

                Decoders[i].DisplayData = DisplayMX1_2_RequestMessageObj.DataPack;
            }
            return true;
        }
        #endregion
        #region LoadMX1_2_MCD(bool Silent)...
        /// <summary>
        /// Load MCD Info...
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool LoadMX1_2_MCD(bool Silent)
        {
            try
            {
                // The same slot 0 then slot 1 request pair as LoadMcdInfo, using the MX1_2 message
                // and passing Silent through.
                MCDMX1_2_RequestMessage MCDMX1_2_RequestMessageObj = new MCDMX1_2_RequestMessage(0);
                if (!m_Communicator.SendMXMessage(MCDMX1_2_RequestMessageObj, m_Alias, Silent))
                    return false;

                MCDMX1_2_RequestMessageObj.DataPack.SlotID = 1;
                if (!m_Communicator.SendMXMessage(MCDMX1_2_RequestMessageObj, m_Alias, Silent))
                    return false;

                LoadFromMCDDataPack(MCDMX1_2_RequestMessageObj.DataPack);
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load MCD Info", e);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_TSOut(bool Silent)...
        private bool LoadMX1_2_TSOut(bool Silent)
        {
            // Two TS outputs by default and four for MX1_2_8_BB_ASI; the four-slot array fits
            // either count.
            int AmntOf = 2;
            if (m_HwSwConfig.CardType == MXCardType.MX1_2_8_BB_ASI)
            {
                AmntOf = 4;
            }
            try
            {
                TSOutMX1_2_RequestMessage TSOutMX1_2_RequestMessageObj;
                for (byte i = 0; i < AmntOf; i++)
                {
                    TSOutMX1_2_RequestMessageObj = new TSOutMX1_2_RequestMessage();
                    TSOutMX1_2_RequestMessageObj.DataPack.TSoutId = i;
                    if (!m_Communicator.SendMXMessage(TSOutMX1_2_RequestMessageObj, m_Alias, Silent))
                        return false;
                    LoadFromTSOutDataPack(TSOutMX1_2_RequestMessageObj.DataPack, i);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region LoadMuxData(bool Silent)...
        private bool LoadMuxData(bool Silent)
        {
            try
            {
                // mux.xml is fetched over HTTP from the unit's IP. A null document or any
                // exception returns false and leaves m_MuxData unchanged. Silent is not used.
                XmlDocument xmlDoc = XMLUtils.GetHttpFile(m_IP, "mux.xml");
                if (null == xmlDoc)
                    return false;
                XmlNode root = xmlDoc.DocumentElement;
                // XmlNode.Clone makes a deep copy of the root element, so the stored node carries
                // all its children.
                XmlNode MuxData = root.Clone();
                LoadFromMuxXmlNode(MuxData);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region LoadMX1_2_BISS(bool Silent)...
        /// <summary>
        /// Load BISS Info...
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool LoadMX1_2_BISS(bool Silent)
        {
            try
            {
                BISSMX1_2_RequestMessage BISSMX1_2_RequestMessageObj;
                for (int i = 0; i < Decoders.Count; i++)
                {
                    // One BISS request per decoder, with the decoder index cast to byte for the
                    // request.
                    BISSMX1_2_RequestMessageObj = new BISSMX1_2_RequestMessage();
                    BISSMX1_2_RequestMessageObj.DataPack.DecoderId = (byte)i;
                    if (!m_Communicator.SendMXMessage(BISSMX1_2_RequestMessageObj, m_Alias, Silent))
                        return false;

                    Decoders[i].BISSData = BISSMX1_2_RequestMessageObj.DataPack;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region LoadMX1_2_PrivateData(bool Silent)...
        private bool LoadMX1_2_PrivateData(bool Silent)
        {
            PrivateDataMX1_2_RequestMessage PrvDataMX1_2_RequestMessage;
            for (byte i = 0; i < m_PrvDataDataPack.Length; i++)
            {
                // Only channels with a serial type get a request; the others keep the empty pack
                // set in the constructor.
                if (((MX1_2_ConfigDataPack)m_HwSwConfig).SerialType[i] != MX1_2_SerialTypes.GUI_RS_NONE)
                {
                    PrvDataMX1_2_RequestMessage = new PrivateDataMX1_2_RequestMessage();
                    PrvDataMX1_2_RequestMessage.DataPack.DataChannelId = i;
                    if (!this.Communicator.SendMXMessage(PrvDataMX1_2_RequestMessage, Alias, Silent))
                        return false;
                    LoadFromPrvDataDataPack(PrvDataMX1_2_RequestMessage.DataPack, i);
                }
            }
            return true;
        }
        #endregion
        #region LoadMX1_2_IpOutput(bool Silent)...
        private bool LoadMX1_2_IpOutput(bool Silent)
        {
            IpOutputMX1_2_RequestMessage IpOutputMX1_2_RequestMessageObj;
            // IpOutEnabled is used as the number of IP output instances, requested from id 0
            // upward; zero requests nothing and returns true.
            for (byte i = 0; i < ((MX1_2_ConfigDataPack)SaveToConfigDataPack()).IpOutEnabled; i++)
            {
                IpOutputMX1_2_RequestMessageObj = new IpOutputMX1_2_RequestMessage();
                IpOutputMX1_2_RequestMessageObj.DataPack.InstanceId = i;
                if (!this.Communicator.SendMXMessage(IpOutputMX1_2_RequestMessageObj, Alias, Silent))
                    return false;
                LoadFromIPOutputDataPack(IpOutputMX1_2_RequestMessageObj.DataPack, i);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_MCDBISS(bool Silent)...
        private bool LoadMX1_2_MCDBISS(bool Silent)
        {
            // Fixed three MCD BISS channels, stored at the same index as requested.
            for (byte i = 0; i < 3; i++)
            {
                MCDBISSMX1_2_RequestMessage MCDBISSMX1_2_RequestMessageObj = new MCDBISSMX1_2_RequestMessage();
                MCDBISSMX1_2_RequestMessageObj.DataPack.ChannelId = i;
                if (!this.Communicator.SendMXMessage(MCDBISSMX1_2_RequestMessageObj, Alias, Silent))
                    return false;
                LoadFromMCDBISSDataPack(MCDBISSMX1_2_RequestMessageObj.DataPack, i);
            }
            return true;
        }
        #endregion

        #region LoadMX1_2_Genlock(bool Silent)...
        /// <summary>
        /// Load GenLock Info...
        /// </summary>
        /// <returns>
        /// Success or failure of the function
        /// </returns>
        private bool LoadMX1_2_Genlock(bool Silent)
        {
            GenlockMX1_2_RequestMessage GenlockMX1_2_RequestMessageObj = new GenlockMX1_2_RequestMessage();
            if (!this.Communicator.SendMXMessage(GenlockMX1_2_RequestMessageObj, Alias, Silent))
                return false;
            else
            {
                LoadFromGenlockDataPack(GenlockMX1_2_RequestMessageObj.DataPack);
                return true;
            }
        }
        #endregion

        #region RemoveUnwantedServices(MXServiceCollection DecoderServices, uint TotalNumOfServices)...
        private void RemoveUnwantedServices(MXServiceCollection DecoderServices, uint TotalNumOfServices)
        {
            // Removes trailing entries until the count is no more than TotalNumOfServices.
            // Example: 30 collected entries with a reported total of 23 lose the last 7. A
            // collection already at or below the total is left alone.
            while (DecoderServices.Count > TotalNumOfServices)
                DecoderServices.RemoveAtService((int)(DecoderServices.Count - 1));
        }
        #endregion
        #endregion
        #region Properties...

        /// <summary>
        /// Saved by SaveToDataNode and read back by LoadFromDataNode as "0"/"1" text.
        /// </summary>
        public bool QPSKRedundancy
        {
            get { return this.m_QPSKRedundancy; }
            set { this.m_QPSKRedundancy = value; }
        }

        /// <summary>
        /// Returns if the unit is enabled or not
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
            }
        }
        /// <summary>
        /// Returns the unit alias 
        /// </summary>
        public string Alias
        {
            get
            {
                return m_Alias;
            }
            set
            {
                m_Alias = value;
            }
        }
        /// <summary>
        /// Retruns the unit IP
        /// </summary>
        public string IP
        {
            // The setter only stores the string; it does not rebuild the MXCommunicator created in
            // the constructor.
            get
            {
                return m_IP;
            }
            set
            {
                m_IP = value;
            }
        }
        /// <summary>
        /// True only while ConnectionInits runs; that method's finally block clears it on every
        /// exit.
        /// </summary>
        public bool Connecting
        {
            get { return m_Connecting; }
        }

        /// <summary>
        /// Returns the unit communicator
        /// </summary>
        public MXCommunicator Communicator
        {
            get
            {
                return m_Communicator;
            }
        }

        /// <summary>
        /// Returns the unit connection status
        /// </summary>
        public bool Connected
        {
            // Public view of the private m_Connected property; both send methods set it to false
            // when a message fails.
            get
            {
                return m_Connected;
            }
            set
            {
                m_Connected = value;
            }
        }

        public MXDecoderCollection Decoders
        {
            get { return m_Decoders; }
        }

        /// <summary>
        /// Consecutive alarm-free status loads, counted in LoadFromStatusDataPack and capped at
        /// 255.
        /// </summary>
        public byte StableCount
        {
            get { return m_StableCount; }
        }
        public byte UnStableCount
        {
            get { return m_UnStableCount; }
        }

        /// <summary>
        /// Indicates if this unit got replaced wiht another unit
        /// </summary>
        public bool Replaced
        {
            get { return m_Replaced; }
            set { m_Replaced = value; }
        }

        /// <summary>
        /// Indicates that this unit is being replaced
        /// </summary>
        public bool Replacing
        {
            get { return m_Replacing; }
            set { m_Replacing = value; }
        }
        /// <summary>
        /// The IP of the unit that is replacing this one
        /// </summary>
        public string ReplacingIP
        {
            get { return m_ReplacingIP; }
            set { m_ReplacingIP = value; }
        }

        /// <summary>
        /// The board inputs of the unit
        /// </summary>
        public MXBoardInputs BoardInputs
        {
            // Null until a completed MX1_2 connection builds it in ConnectionInits.
            get { return m_BoardInputs; }
        }
        #endregion
        #region Save / Load Functions...

        #region LoadFromDataNode(DataNodeFolder UnitNode)...
        /// <summary>
        /// Creates a unit from the info in the node
        /// </summary>
        /// <param name="UnitNode">The node containing the info to create a unit</param>
        public void LoadFromDataNode(DataNodeFolder UnitNode)
        {
            // Reads the four identity items by name. The communicator is not touched, so calling
            // this on an existing unit does not change where it sends messages.
            this.m_Alias = UnitNode.GetValueOfSubItem(KMXUnitNameNodeName);
            this.m_IP = UnitNode.GetValueOfSubItem(KMXUnitIPAddressNodeName);
            // Both flags are stored as text; anything other than "0" or empty reads as true.
            this.m_Enabled = this.StringToBool(UnitNode.GetValueOfSubItem(KMXUnitEnabledNodeName));
			this.m_QPSKRedundancy = this.StringToBool(UnitNode.GetValueOfSubItem(KMXQPSKRedundancyEnabled));
        } 
        #endregion

        #region SaveToDataNode()...
        /// <summary>
        /// Saves the unit to datanode folder
        /// </summary>
        /// <returns>The datanode of the unit</returns>
        public DataNodeFolder SaveToDataNode()
        {
            // Identity only: the same four items LoadFromDataNode reads. The device configuration
            // is saved separately by SaveConfigurationToDataNode.
            DataNodeFolder UnitFolder = new DataNodeFolder(KMXUnitNodeName, new DataNodeFolderCollection(), new DataNodeItemCollection());
            UnitFolder.AddSubItem(new DataNodeItem(KMXUnitNameNodeName, this.m_Alias));
            UnitFolder.AddSubItem(new DataNodeItem(KMXUnitIPAddressNodeName, this.m_IP));
            UnitFolder.AddSubItem(new DataNodeItem(KMXUnitEnabledNodeName, this.BoolToString(this.m_Enabled)));
            UnitFolder.AddSubItem(new DataNodeItem(KMXQPSKRedundancyEnabled, this.BoolToString(this.m_QPSKRedundancy)));
            return UnitFolder;
        }
        #endregion

        #region SaveConfigurationToDataNode()...
        /// <summary>
        /// Save the complete configuration of the unit to a data node
        /// </summary>
        /// <returns>The data node containing the config of the unit</returns>
        public DataNodeFolder SaveConfigurationToDataNode(string FileName)
        {
            // XmlWriter.Create creates or overwrites the inputs side file for every card type,
            // although only the MX1_2 branch writes into it. The writer is closed just before
            // returning.
            XmlWriter writer = XmlWriter.Create(GetInputsXmlFileName(FileName));

            DataNodeFolder DataNode = new DataNodeFolder(KMXUnitConfigNodeName
                , new DataNodeFolderCollection(), new DataNodeItemCollection());
            // Stored as integer text so LoadConfigurationFromDataNode can pick the same branch
            // when reading it back.
            DataNode.AddSubItem(new DataNodeItem(KMXUnitType,  MXCardTypeConvertor.MXCardTypeToInt(SaveToConfigDataPack().CardType).ToString()));

            switch (SaveToConfigDataPack().CardType)
            {
                case MXCardType.MX1_2_8IP:
                case MXCardType.MX1_2_8ASI:
                case MXCardType.MX1_2_8QAM:
                case MXCardType.MX1_2_8QPSK:
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                case MXCardType.MX1_2_8DVB_BB_ASI:
                case MXCardType.MX1_2_8TS_IP:
                case MXCardType.MX1_2_8TS:
                case MXCardType.MX1_2_8TS_Genlock:
                case MXCardType.MX1_2_8_BB_ASI:
                case MXCardType.MX1_2_8_ATSC:
                    // One DecoderConfig folder per decoder, holding its info, every audio pack,
                    // display and video. The loader finds these by pack folder name, so their
                    // order inside the folder does not matter.
                    foreach (MXDecoder Dec in Decoders)
                    {
                        DataNodeFolder SubFolder = new DataNodeFolder(KMXDecoderConfigNodeName
                            , new DataNodeFolderCollection(), new DataNodeItemCollection());
                        SubFolder.AddSubFolder((Dec.DecoderInfo as MX1_2_DecoderInfoDataPack).SaveToDataNode());
                        for (int i = 0; i < Dec.AudioData.Length; i++)
                            SubFolder.AddSubFolder(Dec.AudioData[i].SaveToDataNode());
                        SubFolder.AddSubFolder(Dec.DisplayData.SaveToDataNode());
                        SubFolder.AddSubFolder(Dec.VideoData.SaveToDataNode());
                        DataNode.AddSubFolder(SubFolder);
                    }
                    // Filled by each receiver's SaveToDataNode call; afterwards its contents are
                    // serialized into the inputs side file.
                    ArrayList MXReceiverCollection = new ArrayList();
                    foreach (MX1_2_ReceiverDataPack Rec in SaveToReceiverCollection())
                    {
                        DataNodeFolder SubFolder = new DataNodeFolder(KMXReceiverConfigNodeName
                            , new DataNodeFolderCollection(), new DataNodeItemCollection());
                        SubFolder.AddSubFolder(((MXReceiverDataPack)Rec).SaveToDataNode(MXReceiverCollection));
                        DataNode.AddSubFolder(SubFolder);
                        // For a DVB-S2 receiver the last list entry is cast to GuiDVBGet, so that
                        // receiver's SaveToDataNode call must have just appended its GuiDVBGet.
                        // The unit's single advanced pack is attached to it.
                        if (Rec.InputType == MX1_2_InputType.HW_INPUT_DVB_S2)
                        {
                            GuiDVBGet dvbget = (GuiDVBGet)MXReceiverCollection[MXReceiverCollection.Count - 1];
                            dvbget.AdvancedSettings = m_DVBS2AdvancedDataPack;
                        }
                    }
                    #region Save Initial Config...
                    // The serializer's extra types name the Gui*Get classes and the advanced pack,
                    // so the ArrayList can hold any of them.
                    xmlSerialiazer.Serialize(writer, (object) MXReceiverCollection);
                    #endregion
                    // MCD, CAM and IP output packs are saved only when the live config enables
                    // them. CAM folders are written in slot order with disabled slots skipped,
                    // which the loader relies on when choosing folder indices.
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).McdEnabled)
                        DataNode.AddSubFolder(SaveToMCDDataPack().SaveToDataNode());

                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[0])
                        DataNode.AddSubFolder(SaveToCamDataPackArray()[0].SaveToDataNode());
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[1])
                        DataNode.AddSubFolder(SaveToCamDataPackArray()[1].SaveToDataNode());
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[2])
                        DataNode.AddSubFolder(SaveToCamDataPackArray()[2].SaveToDataNode());
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[3])
                        DataNode.AddSubFolder(SaveToCamDataPackArray()[3].SaveToDataNode());
                    for (int i = 0; i < ((MX1_2_ConfigDataPack)SaveToConfigDataPack()).IpOutEnabled; i++)
                        DataNode.AddSubFolder(SaveToIPOutputDataPack()[i].SaveToDataNode());

                    // Mux data gets its own file. Importing the node into a new XmlDocument copies
                    // its tree so it can be saved as a standalone document.
                    if (null != m_MuxData)
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.AppendChild(xmlDoc.ImportNode(m_MuxData, true));
                        xmlDoc.Save(GetMuxXmlFileName(FileName));
                    }

                    break;
                // MX4_16 and any other card type: decoder, receiver and output packs as three
                // subfolders.
                default:
                    DataNode.AddSubFolder(SaveToDecoderDataPack().SaveToDataNode());
                    DataNode.AddSubFolder(((MXReceiverDataPack)SaveToReceiverDataPack()).SaveToDataNode());
                    DataNode.AddSubFolder(SaveToOutputDataPack().SaveToDataNode());
                    break;
            }
            #region Close the Writer...
            writer.Close();
            #endregion
            return DataNode;
        }

        /// <summary>
        /// Example: "units/a.xml" gives "units/a.inputs.xml", and a name without ".xml", such as
        /// "a.cfg", gives "a.cfg.inputs.xml". Replace changes every ".xml" in the string, not only
        /// the extension.
        /// </summary>
        private static string GetInputsXmlFileName(string FileName)
        {
            string InputsXmlFileName = FileName.Replace(".xml", ".inputs.xml");
            if (InputsXmlFileName == FileName)
            {
                InputsXmlFileName = FileName + ".inputs.xml";
            }
            return InputsXmlFileName;
        }

        /// <summary>
        /// Same rule with ".mux.xml": "a.xml" becomes "a.mux.xml", and "a.cfg" becomes
        /// "a.cfg.mux.xml".
        /// </summary>
        private static string GetMuxXmlFileName(string FileName)
        {
            string MuxXmlFileName = FileName.Replace(".xml", ".mux.xml");
            if (MuxXmlFileName == FileName)
            {
                MuxXmlFileName = FileName + ".mux.xml";
            }
            return MuxXmlFileName;
        } 
        #endregion

        #region LoadConfigurationFromDataNode(DataNodeFolder DataNode)...
        /// <summary>
        /// Restores a saved configuration into the pack objects this unit already holds. The unit
        /// must therefore be connected and have at least as many decoders, audio slots and
        /// receivers as the file, because those are indexed directly. The branch is chosen by the
        /// card type stored in the file.
        /// </summary>
        public void LoadConfigurationFromDataNode(DataNodeFolder DataNode, string FileName)
        {
            switch (MXCardTypeConvertor.IntToMXCardType(
                Convert.ToInt32(DataNode.GetValueOfSubItem(KMXUnitType))))
            {
                case MXCardType.MX1_2_8IP:
                case MXCardType.MX1_2_8ASI:
                case MXCardType.MX1_2_8QAM:
                case MXCardType.MX1_2_8QPSK:
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                case MXCardType.MX1_2_8DVB_BB_ASI:
                case MXCardType.MX1_2_8TS:
                case MXCardType.MX1_2_8TS_Genlock:
                case MXCardType.MX1_2_8_ATSC:
                case MXCardType.MX1_2_8_BB_ASI:    
                    #region Decoders xml file syncer
                    // A missing or unreadable inputs side file is tolerated: the reader and list
                    // stay null, and null is passed to each receiver's LoadFromDataNode.
                    XmlReader reader = null;
                    ArrayList DeserializedXml = null;
                    try
                    {

                        reader = XmlReader.Create(GetInputsXmlFileName(FileName));
                        DeserializedXml =
                            xmlSerialiazer.Deserialize(reader) as System.Collections.ArrayList;
                    }
                    catch (Exception)
                    {
                        reader = null;
                        DeserializedXml = null;
                    }
                    #endregion

                    // Decoder folders are matched to decoders by position, and each named pack
                    // folder is loaded into the existing pack objects.
                    for (int i = 0; i < DataNode.GetSubFoldersByName(KMXDecoderConfigNodeName).Count; i++)
                    {
                        DataNodeFolder FolderNode = DataNode.GetSubFoldersByName(KMXDecoderConfigNodeName)[i];
                        (Decoders[i].DecoderInfo as MX1_2_DecoderInfoDataPack).LoadFromDataNode(FolderNode.GetSubFolderByName("DecoderInfoDataPack"));

                        for (int j = 0; j < FolderNode.GetSubFoldersByName("AudioDataPack").Count; j++)
                            Decoders[i].AudioData[j].LoadFromDataNode(
                                FolderNode.GetSubFoldersByName("AudioDataPack")[j]);
                        Decoders[i].VideoData.LoadFromDataNode(
                            FolderNode.GetSubFolderByName("VideoDataPack"));
                        Decoders[i].DisplayData.LoadFromDataNode(FolderNode.GetSubFolderByName("DisplayDataPack"));
                    }
                    // Receiver folders are matched to the current receiver collection by position,
                    // each given the deserialized inputs list.
                    for (int i = 0; i < DataNode.GetSubFoldersByName(KMXReceiverConfigNodeName).Count; i++)
                    {
                        DataNodeFolder FolderNode = DataNode.GetSubFoldersByName(KMXReceiverConfigNodeName)[i];
                        SaveToReceiverCollection()[i].LoadFromDataNode(FolderNode
                            .GetSubFolderByName("ReceiverDataPack"), DeserializedXml);
                    }
                    // Takes the advanced DVB-S2 settings back from the DVB-S2 receiver's restored
                    // parameters; with several DVB-S2 receivers the last one wins.
                    foreach (MX1_2_ReceiverDataPack Rec in SaveToReceiverCollection())
                    {
                        if (Rec.InputType == MX1_2_InputType.HW_INPUT_DVB_S2)
                        {
                            m_DVBS2AdvancedDataPack = Rec.Parameters.DVBGetParams.AdvancedSettings;
                        }
                    }
                    // MCD data is restored only when the live config enables MCD and the file has
                    // the folder.
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).McdEnabled)
                        if (DataNode.GetSubFolderByName("MCDDataPack") != null)
                            SaveToMCDDataPack().LoadFromDataNode(DataNode.GetSubFolderByName("MCDDataPack"));
                    // CAM folders were saved in slot order with disabled slots skipped, so slot 1
                    // reads folder index 1 when slot 0 was also saved, and index 0 otherwise.
                    // Example: CAMCfg [true, true] makes slot 1 read folder 1; [false, true] makes
                    // it read folder 0.
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[0])
                        if (DataNode.GetSubFoldersByName("CamDataPack") != null)
                            SaveToCamDataPackArray()[0].LoadFromDataNode(DataNode.GetSubFoldersByName("CamDataPack")[0]);
                    if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[1])
                        if (DataNode.GetSubFolderByName("CamDataPack") != null)
                            SaveToCamDataPackArray()[1].LoadFromDataNode(DataNode.GetSubFoldersByName("CamDataPack")[((MX1_2_ConfigDataPack)SaveToConfigDataPack()).CAMCfg[0] ? 1 : 0]);
                    // Restores at most as many IP outputs as both the live config and the file
                    // provide.
                    for (int i = 0; i < ((MX1_2_ConfigDataPack)SaveToConfigDataPack()).IpOutEnabled; i++)
                        if (DataNode.GetSubFoldersByName("IPOutputDataPack").Count > i)
                            SaveToIPOutputDataPack()[i].LoadFromDataNode(DataNode.GetSubFoldersByName("IPOutputDataPack")[i]);
                    // Mux data is restored only for MX1_2_8_BB_ASI, and any error is ignored,
                    // leaving the current mux data. With XmlResolver null, no external DTDs or
                    // entities are fetched while loading.
                    if (MXCardType.MX1_2_8_BB_ASI == MXCardTypeConvertor.IntToMXCardType(Convert.ToInt32(DataNode.GetValueOfSubItem(KMXUnitType))))
                    {
                        try
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(GetMuxXmlFileName(FileName));
                            LoadFromMuxXmlNode(xmlDoc.DocumentElement);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The reader is null when opening or deserializing failed; otherwise it is
                    // closed here after all receivers used its result.
                    if (null != reader)
                    {
                        reader.Close();
                    }
                    break;
                // The MX4_16 path builds fresh packs from the named folders and passes them
                // through the LoadFrom* methods so the decoder objects get their parts.
                default:
                    MXDecoderDataPack DecoderDataPack = new MXDecoderDataPack();
                    DecoderDataPack.LoadFromDataNode(DataNode.GetSubFolderByName("DecoderDataPack"));
                    LoadFromDecoderDataPack(DecoderDataPack);

                    MXOutputDataPack OutputDataPack = new MXOutputDataPack();
                    OutputDataPack.LoadFromDataNode(DataNode.GetSubFolderByName("OutputDataPack"));
                    LoadFromOutputDataPack(OutputDataPack);

                    MXReceiverDataPack ReceiverDataPack = new MX4_16_ReceiverDataPack();
                    ReceiverDataPack.LoadFromDataNode(DataNode.GetSubFolderByName("ReceiverDataPack"));
                    LoadFromReceiverDataPack(ReceiverDataPack);
                    break;
            }
        }
        #endregion

        #region SaveToAlarmDataPack()...
        /// <summary>
        /// Builds a new alarm pack from the general alarm array and the decoders' current alarms.
        /// </summary>
        public MXAlarmDataPack SaveToAlarmDataPack()
        {
            MXAlarmDataPack DataPack = new MXAlarmDataPack();
            DataPack.GeneralAlarms = m_GeneralAlarms;
            DataPack.DecodersAlarms = m_Decoders.GetDecodersAlarms();
            return DataPack;
        }
        #endregion
        #region SaveToOutputDataPack()...
        public MXOutputDataPack SaveToOutputDataPack()
        {
            // These SaveTo* getters return the held objects themselves; the array getters return
            // the live arrays, so writes through them change what the send methods send.
            return m_OutputDataPack;
        }
        #endregion
        #region SaveToReceiverDataPack()...
        public MX4_16_ReceiverDataPack SaveToReceiverDataPack()
        {
            // The as-cast yields null when the first receiver is not an MX4_16 pack, as on MX1_2
            // cards.
            return (m_Receiver[0] as MX4_16_ReceiverDataPack);
        }

        public MXReceiverCollection SaveToReceiverCollection()
        {
            return m_Receiver;
        }

        public MX1_2_DVBS2AdvancedDataPack SaveToDVBS2AdvancedSettings()
        {
            return m_DVBS2AdvancedDataPack;
        }
        #endregion
        #region SaveToDecoderDataPack()...
        public MXDecoderDataPack SaveToDecoderDataPack()
        {
            return m_DecoderDataPack;
        }
        #endregion

        #region SaveToConfigDataPack()...
        public MXConfigDataPack SaveToConfigDataPack()
        {
            return m_HwSwConfig;
        } 
        #endregion
        #region SaveToStatusDataPack()...
        public MXStatusDataPack SaveToStatusDataPack()
        {
            return m_Status;
        }
        #endregion
        #region SaveToMCDDataPack()...
        public MXMCDDataPack SaveToMCDDataPack()
        {
            return m_MCD;
        }
        #endregion

        public MX1_2_CamDataPack[] SaveToCamDataPackArray()
        {
            return m_CamDataPack;
        }

        public MX1_2_TSOutDataPack[] SaveToTSOutDataPackArray()
        {
            return m_TSOutDataPack;
        }
        public MX1_2_PrivateDataDataPack[] SaveToPrivateDataPackArray()
        {
            return m_PrvDataDataPack;
        }
        public MX1_2_IPOutputDataPack[] SaveToIPOutputDataPack()
        {
            return m_IPOutputDataPack;
        }
        public MX1_2_IPConfigDataPack SaveToIPConfigDataPack()
        {
            return m_IPConfigDataPack;
        }
        public MX1_2_IPConfigDataPack SaveToIPStreamingConfigDataPack()
        {
            return m_IPStreamingConfigDataPack;
        }
        public MX1_2_MCDBISSDataPack[] SaveToMCDBISSDataPackArray()
        {
            return m_MCDBISSDataPack;
        }
        public XmlNode SaveToMuxXmlNode()
        {
            return m_MuxData;
        }

        public MX1_2_GenlockDataPack SaveToGenlockDataPack()
        {
            return m_GenLockDataPack;
        }

		#region Load from data packs comms...
		#region LoadFromAlarmDataPack(MXAlarmDataPack DataPack)...
        /// <summary>
        /// Loads the alarm datapack..
        /// </summary>
        /// <param name="DataPack">Alarm DataPack to load from</param>
        public void LoadFromAlarmDataPack(MXAlarmDataPack DataPack)
        {
            // DecodersAlarms is applied by index, so it must not have more entries than
            // m_Decoders.
            m_GeneralAlarms = DataPack.GeneralAlarms;
            for (int i = 0; i < DataPack.DecodersAlarms.Length; i++)
                m_Decoders[i].Alarms = DataPack.DecodersAlarms[i];
        }
        #endregion
        #region LoadFromOutputDataPack(MXOutputDataPack DataPack)...
        /// <summary>
        /// Load the output datapack
        /// </summary>
        /// <param name="DataPack">The data pack used to load the output from</param>
        public void LoadFromOutputDataPack(MXOutputDataPack DataPack)
        {
            // DecoderOutput needs one entry per decoder in m_Decoders.
            m_OutputDataPack = DataPack;
            m_GenLock = DataPack.GenLock;
            m_ScreenType = DataPack.ScreenType;
            for (int i = 0; i < m_Decoders.Count; i++)
                m_Decoders[i].DecoderOutput = DataPack.DecoderOutput[i];
        }
        #endregion
        #region LoadFromReceiverDataPack(MXReceiverDataPack DataPack)...
        public void ClearReceiverDataPack()
        {
            m_Receiver.ClearReceiverList();
        }
        public void LoadFromReceiverDataPack(MXReceiverDataPack DataPack)
        {
            // Replaces the whole collection with this one pack. A log entry is written only for an
            // MX1_2 QPSK receiver while LogQPSK is on.
            IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
            m_Receiver.ClearReceiverList();
            m_Receiver.AddReceiver(DataPack);
            if (DataPack is MX1_2_ReceiverDataPack)
                if (Config.LogQPSK &&
                    ((MX1_2_ReceiverDataPack)DataPack).InputType == MX1_2_InputType.HW_INPUT_QPSK)
                    MXReceiverLogger.AddReceiverLog(this.Alias,
                        GetQPSKID(((MX1_2_ReceiverDataPack)DataPack).HwInputNumber),
                        DataPack as MX1_2_ReceiverDataPack);
        }
        public void LoadAndReplaceReceiverDataPack(MXReceiverDataPack DataPack)
        {
            IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
            // Replaces every entry with the same HwInputNumber. With no match the collection stays
            // unchanged, but a QPSK pack is still logged. Every entry and DataPack are cast to
            // MX1_2_ReceiverDataPack.
            for (int i = 0; i < m_Receiver.Count; i++)
                if (((MX1_2_ReceiverDataPack)m_Receiver[i]).HwInputNumber == ((MX1_2_ReceiverDataPack)DataPack).HwInputNumber)
                    m_Receiver[i] = DataPack;
            if (Config.LogQPSK &&
                ((MX1_2_ReceiverDataPack)DataPack).InputType == MX1_2_InputType.HW_INPUT_QPSK)
                MXReceiverLogger.AddReceiverLog(this.Alias,
                    GetQPSKID(((MX1_2_ReceiverDataPack)DataPack).HwInputNumber),
                    DataPack as MX1_2_ReceiverDataPack);
        }
        public void LoadAndReplaceDVBS2AdvancedDataPack(MX1_2_DVBS2AdvancedDataPack DataPack)
        {
            m_DVBS2AdvancedDataPack = DataPack;
        }
        public void AddReceiverDataPack(MXReceiverDataPack DataPack)
        {
            IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
            m_Receiver.AddReceiver(DataPack);
            // The cast inside the condition runs only when LogQPSK is true, because && stops at a
            // false left side.
            if (Config.LogQPSK &&
                ((MX1_2_ReceiverDataPack)DataPack).InputType == MX1_2_InputType.HW_INPUT_QPSK)
                MXReceiverLogger.AddReceiverLog(this.Alias,
                    GetQPSKID(((MX1_2_ReceiverDataPack)DataPack).HwInputNumber),
                    DataPack as MX1_2_ReceiverDataPack);
        }
        public void AddDVBs2AvdancedDataPack(MX1_2_DVBS2AdvancedDataPack DataPack)
        {
            m_DVBS2AdvancedDataPack = DataPack;
        }
        #endregion
        #region LoadFromDecoderInfoDataPack(MXDecoderInfoDataPack DataPack)...
        public void LoadFromDecoderInfoDataPack(MXDecoderInfoDataPack DataPack)
        {
            // Only MX1_2 decoder info packs are stored, at the index given by their DecoderId;
            // other pack types are ignored.
            if (DataPack is MX1_2_DecoderInfoDataPack)
            {
                m_Decoders[((MX1_2_DecoderInfoDataPack)DataPack).DecoderId].DecoderInfo = DataPack;
            }
        }
        #endregion
        #region LoadFromDecoderDataPack(MXDecoderDataPack DataPack)...
        public void LoadFromDecoderDataPack(MXDecoderDataPack DataPack)
        {
            m_DecoderDataPack = DataPack;
            m_PacketLength = DataPack.PacketLength;
            m_CAMInput = DataPack.CAMInput;
            m_TSOutSource = DataPack.TSOutSrc;

            // DataPack.Decoders needs at least one entry per decoder in m_Decoders; extra entries
            // are ignored.
            for (int i = 0; i < m_Decoders.Count; i++)
                m_Decoders[i].DecoderInfo = DataPack.Decoders[i];
        } 
        #endregion

        #region LoadFromConfigDataPack(MXConfigDataPack DataPack)...
        public void LoadFromConfigDataPack(MXConfigDataPack DataPack)
        {
            // Stored as given; most card-type checks and casts in this class read this pack.
            m_HwSwConfig = DataPack;
        }
        #endregion
        #region LoadFromStatusDataPack(MXStatusDataPack DataPack)...
        /// <summary>
        /// Handles every status result, including null for a failed poll. It records whether the
        /// alarms changed, updates the counters, reloads parts flagged by an MX1_2 status once the
        /// config is loaded, may show the popup, then logs against the previous status.
        /// </summary>
        public void LoadFromStatusDataPack(MXStatusDataPack DataPack)
        {
            MXStatusDataPack OldStatus;
            // The difference check runs before m_Status is replaced, so it compares the incoming
            // pack with the previous one.
            bool ShouldSave = false;
            if(StatusDataPacksDifferent(DataPack, this.m_Status))
                ShouldSave = true;
            OldStatus = m_Status;
            m_Status = DataPack;
            // Counter example: three alarm-free packs give StableCount 3 and UnStableCount 0; a
            // following null or alarmed pack gives StableCount 0 and UnStableCount 1.
            if (DataPack == null)
            {
                m_StableCount = 0;
                if (m_UnStableCount < (byte) 255)
                    m_UnStableCount++;
            }
            else if (DataPack.AlarmPresent)
            {
                m_StableCount = 0;
                if (m_UnStableCount < (byte) 255)
                    m_UnStableCount++;
            }
            else
            {
                m_UnStableCount = 0;
                if (m_StableCount < (byte) 255)
                    m_StableCount++;
            }
            // Refresh the different parts of the status if we are on MX1_2...
            if (m_Status is MX1_2_StatusDataPack && null != m_HwSwConfig)
                RefreshStatus((MX1_2_StatusDataPack)m_Status);
            // The popup appears only when the configuration enables it and the new pack brings
            // alarms the old one lacked. DoEvents lets pending window messages, including the
            // popup's, be processed before returning.
            if (MXWatcherConfigGetter.GetConfig().PopupBars)
            {
                if (StatusDataPackHasNewErrors(m_Status, OldStatus))
                {
                    taskbarNotifier1.Show("WARNING"
                        , "The unit " + Alias + "[ " + IP + " ] has a new error"
                        , 0, 3000, 0);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            // Logs only when the alarm lists changed. m_FirstStatusConnect tells the logger
            // whether this is the first status for this object, and it is cleared afterwards
            // whether or not anything was logged.
            if (ShouldSave)
                MXLogger.AddUnitAlarms(this, OldStatus, m_FirstStatusConnect);
            m_FirstStatusConnect = false;
        }

        public void LoadFromMCDDataPack(MXMCDDataPack DataPack)
        {
            m_MCD = DataPack;
        }
        #endregion

        #region LoadFromCamDataPack(MX1_2_CamDataPack DataPack)...
        public void LoadFromCamDataPack(MX1_2_CamDataPack DataPack, byte SlotID)
        {
            // SlotID must be 0..3; any other index throws IndexOutOfRangeException.
            m_CamDataPack[SlotID] = DataPack;
        }
        #endregion
        #region LoadFromTSOutDataPack(MX1_2_TSOutDataPack DataPack)...
        public void LoadFromTSOutDataPack(MX1_2_TSOutDataPack DataPack, byte SlotID)
        {
            // SlotID must be 0..3 to fit the four-slot array.
            m_TSOutDataPack[SlotID] = DataPack;
        }
        #endregion
        #region LoadFromPrvDataDataPack(MX1_2_PrivateDataDataPack DataPack)...
        public void LoadFromPrvDataDataPack(MX1_2_PrivateDataDataPack DataPack, byte ChanID)
        {
            // ChanID must be 0 or 1.
            m_PrvDataDataPack[ChanID] = DataPack;
        }
        #endregion
        #region LoadFromIPOutputDataPack(MX1_2_IPOutputDataPack DataPack)...
        public void LoadFromIPOutputDataPack(MX1_2_IPOutputDataPack DataPack, byte i)
        {
            // i must be 0 or 1.
            m_IPOutputDataPack[i] = DataPack;
        }
        #endregion
        #region LoadFromIPConfigDataPack(MX1_2_IPConfigDataPack DataPack)...
        public void LoadFromIPConfigDataPack(MX1_2_IPConfigDataPack DataPack)
        {
            m_IPConfigDataPack = DataPack;
        }
        public void LoadFromIPStreamingConfigDataPack(MX1_2_IPConfigDataPack DataPack)
        {
            m_IPStreamingConfigDataPack = DataPack;
        }
        #endregion
        #region LoadFromMCDBISSDataPack(MX1_2_MCDBISSDataPack DataPack)...
        public void LoadFromMCDBISSDataPack(MX1_2_MCDBISSDataPack DataPack, byte SlotID)
        {
            // SlotID must be 0..2.
            m_MCDBISSDataPack[SlotID] = DataPack;
        }
        #endregion

        #region LoadFromMuxXmlNode(XmlNode MuxData)...
        public void LoadFromMuxXmlNode(XmlNode MuxData)
        {
            // Stored as given; SaveConfigurationToDataNode later imports it into a new document.
            m_MuxData = MuxData;
        }

        public void LoadFromGenlockDataPack(MX1_2_GenlockDataPack DataPack)
        {
            m_GenLockDataPack = DataPack;
        }
        #endregion
		#endregion
        #endregion

        #region Communication Functions...

        #region UnitDisconnected()...
        /// <summary>
        /// Called when we disconnect from this unit
        /// </summary>
        public void UnitDisconnected()
        {
            // Only the status is dropped, through ClearStatus; every other held pack stays in
            // place.
            ClearStatus();
        } 
        #endregion
        #region NewBootLoader()...
        public bool NewBootLoader()
        {
            // Needs the config pack loaded; six card types report true.
            if (SaveToConfigDataPack().CardType == MXCardType.MX1_2_8QPSK_4B_CAM
                || SaveToConfigDataPack().CardType == MXCardType.MX1_2_8DVB_BB_ASI
                || SaveToConfigDataPack().CardType == MXCardType.MX1_2_8TS
                || SaveToConfigDataPack().CardType == MXCardType.MX1_2_8TS_Genlock
                || SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_ATSC
                || SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
                return true;
            else
                return false;
        }
        #endregion
        #region NewDecoderLine()...
        /// <summary>
        /// Indicates if this card register its decoders in a new way
        /// </summary>
        /// <returns>True if it uses the new way, False otherwise.</returns>
        public bool NewDecoderLine()
        {
            // Unlike NewBootLoader, this one tolerates a missing config pack and reports false.
            if (null == m_HwSwConfig)
                return false;
            if (m_HwSwConfig.CardType == MXCardType.MX1_2_8IP
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS_Genlock
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8DVB_BB_ASI
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS_IP
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8ASI
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8QAM
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8QPSK
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8QPSK_4B_CAM
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8_ATSC
                || m_HwSwConfig.CardType == MXCardType.MX1_2_8_BB_ASI)
                return true;
            return false;
        }
        #endregion

        #region LoadServicesForMX4_16_Decoder(int DecoderNumber)...
        /// <summary>
        /// Services arrive in numbered blocks. The request starts at block 0; each reply's services
        /// are appended and counted, and the block number rises until the count reaches the
        /// TotalNumOfServices in the latest reply. Example: 25 services in blocks of 10 take three
        /// requests (10, 20, 25). A failed send returns false and leaves the decoder's earlier
        /// services.
        /// </summary>
        public bool LoadServicesForMX4_16_Decoder(int DecoderNumber)
        {
            try
            {
                MXServiceCollection ServiceCollection = new MXServiceCollection();
                int TotalLoadedServices;
                ServicesMX4_16_RequestMessage ServicesMX4_16_RequestMessageObj =
                    new ServicesMX4_16_RequestMessage();
                ServicesMX4_16_RequestMessageObj.DataPack.DecoderID = (uint)DecoderNumber;
                ServicesMX4_16_RequestMessageObj.DataPack.BlockNumber = 0;

                TotalLoadedServices = 0;
                do
                {
                    if (!this.Communicator.SendMXMessage(ServicesMX4_16_RequestMessageObj, m_Alias, false))
                        return false;
                    ServiceCollection.AddServiceCollection(ServicesMX4_16_RequestMessageObj.DataPack.Services);
                    TotalLoadedServices += ServicesMX4_16_RequestMessageObj.DataPack.Services.Count;
                    ServicesMX4_16_RequestMessageObj.DataPack.BlockNumber++;
                } while (TotalLoadedServices < ServicesMX4_16_RequestMessageObj.DataPack.TotalNumOfServices);

                m_Decoders[DecoderNumber].DecoderServices = ServiceCollection;
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Service for decoder " + DecoderNumber.ToString(), e);
            }
            return true;
        }
        #endregion
        #region LoadServicesForAllMX4_16_Decoders()
        /// <summary>
        /// Loads the services for all the decoders...
        /// </summary>
        /// <returns>Indicated if the communications succeeded or not</returns>
        public bool LoadServicesForAllMX4_16_Decoders()
        {
            // Stops at the first decoder that fails, so later decoders keep their earlier
            // services.
            for (int i = 0; i < m_Decoders.Count; i++)
                if (!LoadServicesForMX4_16_Decoder(i))
                    return false;
            return true;
        }
        #endregion

        #region LoadServicesForMX1_2_Decoder(int DecoderNumber)...
        public bool LoadServicesForMX1_2_Decoder(int DecoderNumber)
        {
            try
            {
                MXServiceCollection ServiceCollection = new MXServiceCollection();
                int TotalLoadedServices;
                ServicesMX1_2_RequestMessage ServicesMX1_2_RequestMessageObj =
                    new ServicesMX1_2_RequestMessage();
                // The request uses DecoderNumber + 7 as the decoder id: decoder 0 is requested as
                // 7, decoder 1 as 8.
                ServicesMX1_2_RequestMessageObj.DataPack.DecoderID = (uint)DecoderNumber + 7;
                ServicesMX1_2_RequestMessageObj.DataPack.BlockNumber = 0;

                TotalLoadedServices = 0;
                do
                {
                    // The reply's list is emptied before each send, so each added count covers
                    // just that block.
                    ServicesMX1_2_RequestMessageObj.DataPack.Services.Clear();
                    if (!this.Communicator.SendMXMessage(ServicesMX1_2_RequestMessageObj, m_Alias, false))
                        return false;
                    ServiceCollection.AddServiceCollection(ServicesMX1_2_RequestMessageObj.DataPack.Services);
                    TotalLoadedServices += ServicesMX1_2_RequestMessageObj.DataPack.Services.Count;
                    ServicesMX1_2_RequestMessageObj.DataPack.BlockNumber++;
                } while (TotalLoadedServices < ServicesMX1_2_RequestMessageObj.DataPack.TotalNumOfServices);

                // Trims the collection back to the reported total.
                RemoveUnwantedServices(ServiceCollection, 
                                            ServicesMX1_2_RequestMessageObj.DataPack.TotalNumOfServices);

                m_Decoders[DecoderNumber].DecoderServices = ServiceCollection;
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't Load Service for decoder " + DecoderNumber.ToString(), e);
            }
            return true;
        }

        /// <summary>
        /// Same paging as the decoder version, but the MCD decoder number is sent unchanged. The
        /// collection is returned instead of stored, and null signals a failed send or any
        /// exception.
        /// </summary>
        public MXServiceCollection LoadServicesForMX1_2_MCD(int MCDDecoderNumber)
        {
            try
            {
                MXServiceCollection ServiceCollection = new MXServiceCollection();
                int TotalLoadedServices;
                ServicesMX1_2_RequestMessage ServicesMX1_2_RequestMessageObj =
                    new ServicesMX1_2_RequestMessage();
                ServicesMX1_2_RequestMessageObj.DataPack.DecoderID = (uint)MCDDecoderNumber;
                ServicesMX1_2_RequestMessageObj.DataPack.BlockNumber = 0;

                TotalLoadedServices = 0;
                do
                {
                    if (!this.Communicator.SendMXMessage(ServicesMX1_2_RequestMessageObj, m_Alias, false))
                        return null;
                    ServiceCollection.AddServiceCollection(ServicesMX1_2_RequestMessageObj.DataPack.Services);
                    TotalLoadedServices += ServicesMX1_2_RequestMessageObj.DataPack.Services.Count;
                    ServicesMX1_2_RequestMessageObj.DataPack.BlockNumber++;
                    // Emptied after copying, so the next block's count covers only that block.
                    ServicesMX1_2_RequestMessageObj.DataPack.Services.Clear();
                } while (TotalLoadedServices < ServicesMX1_2_RequestMessageObj.DataPack.TotalNumOfServices);

                RemoveUnwantedServices(ServiceCollection, ServicesMX1_2_RequestMessageObj.DataPack.TotalNumOfServices);

                return ServiceCollection;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region LoadServicesForAllMX1_2_Decoders()...
        public bool LoadServicesForAllMX1_2_Decoders()
        {
            // Stops at the first decoder that fails; exceptions from a decoder are wrapped and
            // rethrown.
            for (int i = 0; i < m_Decoders.Count; i++)
                if (!LoadServicesForMX1_2_Decoder(i))
                    return false;
            return true;
        }

        #endregion

        #region ConnectionInits()...
        /// <summary>
        /// Connects to this unit and inits the structs
        /// </summary>
        /// <returns>Returns if the function succeeded or not</returns>
        public void ConnectionInits()
        {
            try
            {
                // The connecting flag and ConnectionAttempt.IgnoreHide hold for the whole
                // sequence. The finally block below clears both and hides the form on every exit,
                // whether by return or exception.
                m_Connecting = true;
                ConnectionAttempt.IgnoreHide = true;
                try
                {
                    // First set connected to false in case 
                    m_Connected = false;

                    #region Load Config and Status Data...
                    // Connected stays false unless the sequence completes. Config must load before
                    // status and everything else, since the branches below read m_HwSwConfig;
                    // failure of either shows a message and stops.
                    if (!LoadUnitConfig())
                    {
                        MessageBox.Show("Error Loading Unit Config!", "Communication Error");
                        return;
                    }
                    if (!LoadUnitStatus(false))
                    {
                        MessageBox.Show("Error Loading Unit Status!", "Communication Error");
                        return;
                    }
                    #endregion

                    #region MX1_2...
                    // MX1_2 card family. In this branch a failed load only shows a message and the
                    // sequence continues; only an MCD failure stops it.
                    if (m_HwSwConfig.CardType == MXCardType.MX1_2_8IP
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8ASI
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8QAM
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8QPSK
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8QPSK_4B_CAM
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS_Genlock
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8DVB_BB_ASI
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8_ATSC
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8_BB_ASI
                        || m_HwSwConfig.CardType == MXCardType.MX1_2_8TS_IP)
                    {
                        if (!LoadMX1_2_Receiver(false))
                        {
                            MessageBox.Show("Error Loading Receiver Info!", "Communication Error");
                        }
                        if (!LoadMX1_2_Cam(false))
                        {
                            MessageBox.Show("Error Loading Cam Info!", "Communication Error");
                        }
                        if (!LoadMX1_2_TSOut(false))
                        {
                            MessageBox.Show("Error Loading TSOut Info!", "Communication Error");
                        }
                        // MCD BISS data is loaded when the config's MCDBissCfg flag is set.
                        if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).MCDBissCfg)
                            if (m_HwSwConfig.CardType != MXCardType.MX1_2_8_BB_ASI ||
                                ((MX1_2_ConfigDataPack)SaveToConfigDataPack()).MCDBissCfg)
                                if (!LoadMX1_2_MCDBISS(false))
                                {
                                    MessageBox.Show("Error Loading MCD BISS!", "Communication Error");
                                }
                        // MX1_2_8DVB_BB_ASI and MX1_2_8TS_IP skip every decoder-related load
                        // below.
                        if (m_HwSwConfig.CardType != MXCardType.MX1_2_8DVB_BB_ASI
                            && m_HwSwConfig.CardType != MXCardType.MX1_2_8TS_IP)
                        {
                            // Decoders load before services, video, audio, display and BISS, which
                            // all loop over the decoder list this call builds.
                            if (!LoadMX1_2_Decoders(false))
                            {
                                MessageBox.Show("Error Loading Decoder Info!", "Communication Error");
                            }
                            // LoadServicesForAllMX1_2_Decoders can throw; such an exception ends
                            // the connection in the outer catch.
                            if (!LoadServicesForAllMX1_2_Decoders())
                            {
                                MessageBox.Show("Error Loading Services!", "Communication Error");
                            }
                            if (!LoadMX1_2_Video(false))
                            {
                                MessageBox.Show("Error Loading Video!", "Communication Error");
                            }
                            if (!LoadMX1_2_Audio(false))
                            {
                                MessageBox.Show("Error Loading Audio!", "Communication Error");
                            }
                            if (!LoadMX1_2_Display(false))
                            {
                                MessageBox.Show("Error Loading Display!", "Communication Error");
                            }
                            // Per-decoder BISS is loaded only when MCD BISS is not configured and
                            // the card is not MX1_2_8_BB_ASI.
                            if (!((MX1_2_ConfigDataPack)SaveToConfigDataPack()).MCDBissCfg)
                                if (MXCardType.MX1_2_8_BB_ASI != m_HwSwConfig.CardType)
                                    if (!LoadMX1_2_BISS(false))
                                    {
                                        MessageBox.Show("Error Loading BISS!", "Communication Error");
                                    }
                            // Mux data is fetched only for MX1_2_8_BB_ASI with MUXEnabled.
                            if (MXCardType.MX1_2_8_BB_ASI == m_HwSwConfig.CardType
                                && ((MX1_2_ConfigDataPack)SaveToConfigDataPack()).MUXEnabled)
                                if (!LoadMuxData(false))
                                {
                                    MessageBox.Show("Error Loading Mux Information!", "Communication Error");
                                }
                            // Private data and IP config are requested only when OldVersion
                            // reports version 3.3.23 or later.
                            if (!OldVersion())
                            {
                                if (!LoadMX1_2_PrivateData(false))
                                {
                                    MessageBox.Show("Error Loading Private Data!", "Communication Error");
                                }
                                if (!LoadMX1_2_IPConfig(false))
                                {
                                    MessageBox.Show("Error Loading IP Configuration!", "Communication Error");
                                }
                            }
                            // IP output and genlock loads run only when the config enables them.
                            if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).IpOutEnabled != 0)
                                if (!LoadMX1_2_IpOutput(false))
                                {
                                    MessageBox.Show("Error Loading IP Output!", "Communication Error");
                                }
                            if (((MX1_2_ConfigDataPack)SaveToConfigDataPack()).Genlock)
                                if (!LoadMX1_2_Genlock(false))
                                {
                                    MessageBox.Show("Error Loading Genlock!", "Communication Error");
                                }
                        }
                        // The only MX1_2 load whose failure aborts, leaving the unit disconnected
                        // and BoardInputs unset.
                        if (((MX1_2_ConfigDataPack)m_HwSwConfig).McdEnabled)
                        {
                            if (!LoadMX1_2_MCD(false))
                            {
                                MessageBox.Show("Error Loading MCD!", "Communication Error");
                                return;
                            }
                        }
                        // The as-cast skips BoardInputs for a config pack of another type;
                        // otherwise it is built from the hardware input types.
                        MX1_2_ConfigDataPack conftmp = m_HwSwConfig as MX1_2_ConfigDataPack;
                        if (null != conftmp)
                        {
                            m_BoardInputs = new MXBoardInputs(this, conftmp.HwInputType);
                        }
                    }
                    #endregion
                    #region MX1_4...
                    else
                    {
                        // MX4_16 branch: each failure shows a message and stops, leaving the unit
                        // disconnected. Decoders info goes first because services, alarms and
                        // outputs are applied to the decoder list it creates.
                        if (!LoadDecodersInfo())
                        {
                            MessageBox.Show("Error Loading Decoders Info!", "Communication Error");
                            return;
                        }
                        if (!LoadMX4_16_Receiver())
                        {
                            MessageBox.Show("Error Loading Receiver Info!", "Communication Error");
                            return;
                        }
                        if (!LoadServicesForAllMX4_16_Decoders())
                        {
                            MessageBox.Show("Error Loading Services Of Decoders!", "Communication Error");
                            return;
                        }
                        if (!LoadAlarms())
                        {
                            MessageBox.Show("Error Loading Alarms!", "Communication Error");
                            return;
                        }
                        if (!LoadOutputForAllDecoders())
                        {
                            MessageBox.Show("Error Loading Output of Decoders!", "Communication Error");
                            return;
                        }
                        // MCD info is loaded only for card types whose integer value is above 200.
                        if (MXCardTypeConvertor.MXCardTypeToInt(SaveToConfigDataPack().CardType) > 200)
                            if (!LoadMcdInfo())
                            {
                                MessageBox.Show("Error Loading MCD Information", "Communication Error");
                                return;
                            }
                    }
                    #endregion
                    // Reached only when nothing above returned early or threw.
                    m_Connected = true;
                    m_Connecting = false;
                }
                finally
                {
                    m_Connecting = false;
                    ConnectionAttempt.IgnoreHide = false;
                    ConnectionAttempt.HideForm();
                }
            }
            catch (Exception e)
            {
                // Any exception ends here, including the wrapped ones from the loaders: the unit
                // is marked disconnected and the exception text is shown.
                m_Connected = false;
                MessageBox.Show(e.ToString());
            }

        }
        #endregion

        #region Send all structs to unit...

        #region SetAllUnitDataPacksSilent()...
        /// <summary>
        /// Sends the held packs back to the unit after setting ConnectionAttempt.IgnoreShow. Only
        /// MX1_2_8IP, 8ASI, 8QAM, 8QPSK and 8TS_IP take the MX1_2 path, and every other card type
        /// takes the MX4_16 path. Unlike SetAllUnitDataPacks, receivers are sent with true as the
        /// second argument, and DVB-S2 advanced settings go out in a final pass, each followed by a
        /// pause.
        /// </summary>
        public void SetAllUnitDataPacksSilent()
        {
            ConnectionAttempt.IgnoreShow = true;
            AudioMX1_2_CommandMessage AudioMX1_2_CommandMessageObj;
            VideoMX1_2_CommandMessage VideoMX1_2_CommandMessageObj;
            DisplayMX1_2_CommandMessage DisplayMX1_2_CommandMessageObj;
            ReceiverMX1_2_CommandMessage ReceiverMX1_2_CommandMessageObj;
            MCDMX1_2_CommandMessage MCDMX1_2_CommandMessageObj;
            DecoderMX1_2_CommandMessage DecoderMX1_2_CommandMessageObj;
            CamMX1_2_CommandMessage CamMX1_2_CommandMessageObj;

            if (this.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8IP
                || this.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8ASI
                || this.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8QAM
                || this.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8QPSK
                || this.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8TS_IP)
            {
                // Each message object is created once and reused, with its DataPack swapped before
                // every send.
                AudioMX1_2_CommandMessageObj = new AudioMX1_2_CommandMessage();
                VideoMX1_2_CommandMessageObj = new VideoMX1_2_CommandMessage();
                DisplayMX1_2_CommandMessageObj = new DisplayMX1_2_CommandMessage();
                ReceiverMX1_2_CommandMessageObj = new ReceiverMX1_2_CommandMessage();
                MCDMX1_2_CommandMessageObj = new MCDMX1_2_CommandMessage();
                DecoderMX1_2_CommandMessageObj = new DecoderMX1_2_CommandMessage();
                CamMX1_2_CommandMessageObj = new CamMX1_2_CommandMessage();

                for (int i = 0; i < this.Decoders.Count; i++)
                {
                    MXDecoder Dec = Decoders[i];

                    // Per decoder: decoder info, first audio, second audio only when
                    // ChannAudio[1].AudioExist, then video and display. Any failed send marks the
                    // unit disconnected and returns, so nothing after it is sent.
                    DecoderMX1_2_CommandMessageObj.DataPack = Dec.DecoderInfo as MX1_2_DecoderInfoDataPack;
                    if (!this.Communicator.SendMXMessage(DecoderMX1_2_CommandMessageObj, false))
                    {
                        this.m_Connected = false;
                        return;
                    }

                    AudioMX1_2_CommandMessageObj.DataPack = Dec.AudioData[0];
                    if (!this.Communicator.SendMXMessage(AudioMX1_2_CommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }
                    if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).ChannelCfg[i]
                        .ChannAudio[1].AudioExist)
                    {
                        AudioMX1_2_CommandMessageObj.DataPack = Dec.AudioData[1];
                        if (!this.Communicator.SendMXMessage(AudioMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                    }
                    VideoMX1_2_CommandMessageObj.DataPack = Dec.VideoData;
                    if (!this.Communicator.SendMXMessage(VideoMX1_2_CommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }
                    DisplayMX1_2_CommandMessageObj.DataPack = Dec.DisplayData;
                    if (!this.Communicator.SendMXMessage(DisplayMX1_2_CommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }
                }
                // Each entry is cast to MX1_2_ReceiverDataPack, so the collection must hold only
                // MX1_2 packs.
                foreach (object ObjRecDataPack in SaveToReceiverCollection())
                {
                    MX1_2_ReceiverDataPack RecDataPack = (MX1_2_ReceiverDataPack)ObjRecDataPack;
                    ReceiverMX1_2_CommandMessageObj.DataPack = RecDataPack;
                    if (!this.Communicator.SendMXMessage(ReceiverMX1_2_CommandMessageObj, true))
                    {
                        m_Connected = false;
                        return;
                    }
                }
                // The MCD pack is sent only when the config enables it and a pack is held.
                if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).McdEnabled)
                    if (this.SaveToMCDDataPack() != null)
                    {
                        MCDMX1_2_CommandMessageObj.DataPack = this.SaveToMCDDataPack() as MX1_2_MCDDataPack;
                        if (!this.Communicator.SendMXMessage(MCDMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                    }
                // CAM packs go out only for configured slots that hold a pack.
                for (int i = 0; i < this.SaveToCamDataPackArray().Length; i++)
                    if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).CAMCfg[i])
                        if (SaveToCamDataPackArray() != null && SaveToCamDataPackArray()[i] != null)
                        {
                            CamMX1_2_CommandMessageObj.DataPack = SaveToCamDataPackArray()[i];
                            if (!this.Communicator.SendMXMessage(CamMX1_2_CommandMessageObj, false))
                            {
                                m_Connected = false;
                                return;
                            }
                        }
                // Time to set advance parameters if needed...
                foreach (object ObjReceiver in SaveToReceiverCollection())
                {
                    MX1_2_ReceiverDataPack Receiver = (MX1_2_ReceiverDataPack)ObjReceiver;
                    if (MX1_2_InputType.HW_INPUT_DVB_S2 == Receiver.InputType)
                    {
                        DVBS2AdvancedMX1_2_CommandMessage DVBS2AdvancedMX1_2_CommandMessageObj
                            = new DVBS2AdvancedMX1_2_CommandMessage();
                        DVBS2AdvancedMX1_2_CommandMessageObj.DataPack = this.m_DVBS2AdvancedDataPack;
                        if (!this.Communicator.SendMXMessage(DVBS2AdvancedMX1_2_CommandMessageObj, true))
                        {
                            this.m_Connected = false;
                            return;
                        }
                        // Blocks the calling thread for ten seconds after each advanced DVB-S2
                        // send.
                        System.Threading.Thread.Sleep(10000);

                    }                
                }
            }

            else
            {
                // MX4_16 path: decoder pack, output pack, then the single receiver pack, stopping
                // at the first failure.
                DecoderMX4_16_CommandMessage DecoderMX4_16_CommandMessageObj = new DecoderMX4_16_CommandMessage();
                DecoderMX4_16_CommandMessageObj.DataPack = this.SaveToDecoderDataPack();
                if (!this.Communicator.SendMXMessage(DecoderMX4_16_CommandMessageObj, false))
                {
                    m_Connected = false;
                    return;
                }

                OutputMXCommandMessage OutputMXCommandMessageObj = new OutputMXCommandMessage();
                OutputMXCommandMessageObj.DataPack = this.SaveToOutputDataPack();
                if (!this.Communicator.SendMXMessage(OutputMXCommandMessageObj, false))
                {
                    m_Connected = false;
                    return;
                }

                ReceiverMX4_16_CommandMessage RecMX4_16_CommandMessageObj = new ReceiverMX4_16_CommandMessage();
                RecMX4_16_CommandMessageObj.DataPack = this.SaveToReceiverDataPack();
                if (!this.Communicator.SendMXMessage(RecMX4_16_CommandMessageObj, false))
                {
                    m_Connected = false;
                    return;
                }
            }
        }
        #endregion

        #region SetAllUnitDataPacks()...
        /// <summary>
        /// Sends and sets all the unit data packs
        /// </summary>
        public void SetAllUnitDataPacks()
        {
            // Same push as the silent variant but chosen by a switch. Ten MX1_2 card types take
            // the MX1_2 path, while MX1_2_8TS_IP is grouped with default and gets the MX4_16
            // messages. DVB-S2 advanced settings are sent straight after each DVB-S2 receiver,
            // with no pause.
            AudioMX1_2_CommandMessage AudioMX1_2_CommandMessageObj;
            VideoMX1_2_CommandMessage VideoMX1_2_CommandMessageObj;
            DisplayMX1_2_CommandMessage DisplayMX1_2_CommandMessageObj;
            ReceiverMX1_2_CommandMessage ReceiverMX1_2_CommandMessageObj;
            MCDMX1_2_CommandMessage MCDMX1_2_CommandMessageObj;
            DecoderMX1_2_CommandMessage DecoderMX1_2_CommandMessageObj;
            CamMX1_2_CommandMessage CamMX1_2_CommandMessageObj;

            switch (SaveToConfigDataPack().CardType)
            {
                case MXCardType.MX1_2_8IP:
                case MXCardType.MX1_2_8ASI:
                case MXCardType.MX1_2_8QAM:
                case MXCardType.MX1_2_8QPSK:
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                case MXCardType.MX1_2_8_ATSC:
                case MXCardType.MX1_2_8DVB_BB_ASI:
                case MXCardType.MX1_2_8_BB_ASI:
                case MXCardType.MX1_2_8TS:
                case MXCardType.MX1_2_8TS_Genlock:

                    AudioMX1_2_CommandMessageObj = new AudioMX1_2_CommandMessage();
                    VideoMX1_2_CommandMessageObj = new VideoMX1_2_CommandMessage();
                    DisplayMX1_2_CommandMessageObj = new DisplayMX1_2_CommandMessage();
                    ReceiverMX1_2_CommandMessageObj = new ReceiverMX1_2_CommandMessage();
                    MCDMX1_2_CommandMessageObj = new MCDMX1_2_CommandMessage();
                    DecoderMX1_2_CommandMessageObj = new DecoderMX1_2_CommandMessage();
                    CamMX1_2_CommandMessageObj = new CamMX1_2_CommandMessage();

                    // Per decoder: decoder info, first audio, second audio only when
                    // ChannAudio[1].AudioExist, then video and display; a failed send marks the
                    // unit disconnected and stops.
                    for (int i = 0; i < this.Decoders.Count; i++)
                    {
                        MXDecoder Dec = Decoders[i];

                        DecoderMX1_2_CommandMessageObj.DataPack = Dec.DecoderInfo as MX1_2_DecoderInfoDataPack;
                        if (!this.Communicator.SendMXMessage(DecoderMX1_2_CommandMessageObj, false))
                        {
                            this.m_Connected = false;
                            return;
                        }

                        AudioMX1_2_CommandMessageObj.DataPack = Dec.AudioData[0];
                        if (!this.Communicator.SendMXMessage(AudioMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                        if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).ChannelCfg[i]
                            .ChannAudio[1].AudioExist)
                        {
                            AudioMX1_2_CommandMessageObj.DataPack = Dec.AudioData[1];
                            if (!this.Communicator.SendMXMessage(AudioMX1_2_CommandMessageObj, false))
                            {
                                m_Connected = false;
                                return;
                            }
                        }
                        VideoMX1_2_CommandMessageObj.DataPack = Dec.VideoData;
                        if (!this.Communicator.SendMXMessage(VideoMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                        DisplayMX1_2_CommandMessageObj.DataPack = Dec.DisplayData;
                        if (!this.Communicator.SendMXMessage(DisplayMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                    }
                    foreach (object ObjRecDataPack in SaveToReceiverCollection())
                    {
                        MX1_2_ReceiverDataPack RecDataPack = (MX1_2_ReceiverDataPack)ObjRecDataPack;
                        ReceiverMX1_2_CommandMessageObj.DataPack = RecDataPack;
                        if (!this.Communicator.SendMXMessage(ReceiverMX1_2_CommandMessageObj, false))
                        {
                            m_Connected = false;
                            return;
                        }
                        // Time to set advance parameters if needed...
                        if (MX1_2_InputType.HW_INPUT_DVB_S2 == RecDataPack.InputType)
                        {
                            // The unit's single advanced pack follows every DVB-S2 receiver, so
                            // all DVB-S2 inputs get the same advanced settings.
                            DVBS2AdvancedMX1_2_CommandMessage DVBS2AdvancedMX1_2_CommandMessageObj 
                                = new DVBS2AdvancedMX1_2_CommandMessage();
                            DVBS2AdvancedMX1_2_CommandMessageObj.DataPack = this.m_DVBS2AdvancedDataPack;
                            if (!this.Communicator.SendMXMessage(DVBS2AdvancedMX1_2_CommandMessageObj, false))
                            {
                                this.m_Connected = false;
                                return;
                            }
                            
                        }
                    }
                    if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).McdEnabled)
                        if (this.SaveToMCDDataPack() != null)
                        {
                            MCDMX1_2_CommandMessageObj.DataPack = this.SaveToMCDDataPack() as MX1_2_MCDDataPack;
                            if (!this.Communicator.SendMXMessage(MCDMX1_2_CommandMessageObj, false))
                            {
                                m_Connected = false;
                                return;
                            }
                        }
                    for (int i = 0; i < this.SaveToCamDataPackArray().Length; i++)
                        if (((MX1_2_ConfigDataPack)this.SaveToConfigDataPack()).CAMCfg[i])
                            if (SaveToCamDataPackArray() != null && SaveToCamDataPackArray()[i] != null)
                            {
                                CamMX1_2_CommandMessageObj.DataPack = SaveToCamDataPackArray()[i];
                                if (!this.Communicator.SendMXMessage(CamMX1_2_CommandMessageObj, false))
                                {
                                    m_Connected = false;
                                    return;
                                }
                            }
                    // Cleared only after every MX1_2 send succeeds; an early return leaves the
                    // flag as it was.
                    ConnectionAttempt.IgnoreShow = false;
                    break;
                case MXCardType.MX1_2_8TS_IP:
                default:
                    // MX4_16 and MX1_2_8TS_IP: decoder, output and receiver packs in that order.
                    DecoderMX4_16_CommandMessage DecoderMX4_16_CommandMessageObj = new DecoderMX4_16_CommandMessage();
                    DecoderMX4_16_CommandMessageObj.DataPack = this.SaveToDecoderDataPack();
                    if (!this.Communicator.SendMXMessage(DecoderMX4_16_CommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }

                    OutputMXCommandMessage OutputMXCommandMessageObj = new OutputMXCommandMessage();
                    OutputMXCommandMessageObj.DataPack = this.SaveToOutputDataPack();
                    if (!this.Communicator.SendMXMessage(OutputMXCommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }

                    ReceiverMX4_16_CommandMessage RecMX4_16_CommandMessageObj = new ReceiverMX4_16_CommandMessage();
                    RecMX4_16_CommandMessageObj.DataPack = this.SaveToReceiverDataPack();
                    if (!this.Communicator.SendMXMessage(RecMX4_16_CommandMessageObj, false))
                    {
                        m_Connected = false;
                        return;
                    }
                    break;
            }
        } 
        #endregion
        #endregion
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
