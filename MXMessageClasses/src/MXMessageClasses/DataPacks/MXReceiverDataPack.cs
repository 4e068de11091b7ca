/*
 * Defines the receiver settings pack and its MX4_16 variant. The base class supplies the folder
 * and item names, plus virtual save and load methods that return null or do nothing. A subclass
 * must override each overload it needs; MX4_16_ReceiverDataPack overrides only the parameterless
 * pair. Its save writes the eight tuning values as text items into a ReceiverDataPack folder, with
 * the enums stored as integers, and its load parses the same items back in the same form.
 */
using System;
using System.Collections;
using MXMessageClassesBase;
using MXFramework;
using BasicDataNode;


namespace MXMessageClasses.DataPacks
{
	/// <summary>
	/// Calling a base method directly, or an ArrayList overload on MX4_16_ReceiverDataPack, gives
	/// null from save and leaves the object unchanged on load.
	/// </summary>
	public class MXReceiverDataPack 
    {
        #region Constants.
        /// <summary>
        /// This name is public, while the item keys below are protected and visible only to
        /// subclasses.
        /// </summary>
        public const string KReceiverDataPack = "ReceiverDataPack";

        protected const string KInputFrequency = "InputFrequency";
        protected const string KLNBFrequency = "LNBFrequency";
        protected const string KSymbolRate = "SymbolRate";
        protected const string KControl22Khz = "Control22Khz";
        protected const string KViterbi = "Viterbi";
        protected const string KPolarization = "Polarization";
        protected const string KHorizontalDC = "HorizontalDC";
        protected const string KVerticalDC = "VerticalDC";
        #endregion

        #region Operator Methods.

        /// <summary>
        /// The base returns null, so callers of this overload must handle null unless the runtime
        /// type overrides it.
        /// </summary>
        public virtual DataNodeFolder SaveToDataNode(ArrayList ReceiversParameters)
        {
            return null;
        }
        public virtual DataNodeFolder SaveToDataNode()
        {
            return null;
        }
        public virtual void LoadFromDataNode(DataNodeFolder Folder, ArrayList ReceiversParameters)
        {
        }
        public virtual void LoadFromDataNode(DataNodeFolder Folder)
        {

        }

        #endregion

    }

    //------------------------------------------------------------------------------------------------------------------------
    //------------------------------------------------------------------------------------------------------------------------
    //------------------------------------------------------------------------------------------------------------------------
    //------------------------------------------------------------------------------------------------------------------------
    public class MX4_16_ReceiverDataPack : MXReceiverDataPack
    {
        #region Members.

        /// <summary>
        /// Plain uint values with no range checks; both the constructor and LoadFromDataNode copy
        /// them in unchanged.
        /// </summary>
        public uint InpFreq;			// Input frequency.
        public uint LNBFreq;			// LNB frequency.
        public uint SymbRate;			// Symbol rate.
        public bool Control22Khz;		// 22K.
        public MXViterbiType Viterbi;	// Viterbi.
        public MXPolarizationType Polarization;	// Polarization.
        public uint HorizontalDC;		// Horizontal DC.
        public uint VerticalDC;		// Vertical DC.
        #endregion

        #region Construction/Destruction.

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MX4_16_ReceiverDataPack ()
        {
        }

        /// <summary>
        /// Explicit ctr.
        /// </summary>
        public MX4_16_ReceiverDataPack(uint CurrInpFreq, uint CurrLNBFreq, uint CurrSymbRate, bool CurrControl22Khz,
                                                       MXViterbiType CurrViterbi, MXPolarizationType CurrPolarization,
                                                       uint CurrHorizontalDC, uint CurrVerticalDC)
        {
            // Every field is assigned here. The parameterless constructor instead leaves all
            // fields at their defaults: 0, false and the enum value 0.
            this.InpFreq = CurrInpFreq;
            this.LNBFreq = CurrLNBFreq;
            this.SymbRate = CurrSymbRate;
            this.Control22Khz = CurrControl22Khz;
            this.Viterbi = CurrViterbi;
            this.Polarization = CurrPolarization;
            this.HorizontalDC = CurrHorizontalDC;
            this.VerticalDC = CurrVerticalDC;
        }

        #endregion

        #region Operator Methods.

        /// <summary>
        /// Overrides only the parameterless save; the folder name comes from the base constant
        /// KReceiverDataPack.
        /// </summary>
        public override DataNodeFolder SaveToDataNode()
        {
            // Create new receiver datapack folder.
            DataNodeFolder ReceiverFolder = new DataNodeFolder(KReceiverDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // Add all sub-items to save parameters.
            ReceiverFolder.AddSubItem(new DataNodeItem(KInputFrequency, InpFreq.ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KLNBFrequency, LNBFreq.ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KSymbolRate, SymbRate.ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KControl22Khz, Control22Khz.ToString()));
            // Enums are saved as integers, so a value whose underlying number is 3 is written as
            // "3". Load casts the parsed int straight back, so any integer in the item becomes the
            // enum value as it stands.
            ReceiverFolder.AddSubItem(new DataNodeItem(KViterbi, ((int)Viterbi).ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KPolarization, ((int)Polarization).ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KHorizontalDC, HorizontalDC.ToString()));
            ReceiverFolder.AddSubItem(new DataNodeItem(KVerticalDC, VerticalDC.ToString()));

            return ReceiverFolder;
        }

        public override void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Items are fetched by the same protected keys used in SaveToDataNode, so renaming a
            // key there must be matched here.
            InpFreq = Convert.ToUInt32(DataNode.GetValueOfSubItem(KInputFrequency));
            LNBFreq = Convert.ToUInt32(DataNode.GetValueOfSubItem(KLNBFrequency));
            SymbRate = Convert.ToUInt32(DataNode.GetValueOfSubItem(KSymbolRate));
            // Parses the True/False text that Control22Khz.ToString wrote on save.
            Control22Khz = Convert.ToBoolean(DataNode.GetValueOfSubItem(KControl22Khz));
            Viterbi = (MXViterbiType)Convert.ToInt32(DataNode.GetValueOfSubItem(KViterbi));
            Polarization = (MXPolarizationType)Convert.ToInt32(DataNode.GetValueOfSubItem(KPolarization));
            HorizontalDC = Convert.ToUInt32(DataNode.GetValueOfSubItem(KHorizontalDC));
            VerticalDC = Convert.ToUInt32(DataNode.GetValueOfSubItem(KVerticalDC));
        }
        #endregion
	}
}
