/*
 * Adds input-type state and a GuiParameters container to MXReceiverDataPack. Saving writes only
 * the input type into the node. The current parameter object goes into the caller's shared
 * ReceiversParameters list at index HwInputNumber. Loading is refused with a message box when the
 * saved type differs. Otherwise the object is taken from that list, or, for QPSK only, rebuilt
 * from node items under keys from the base class.
 */
using System;
using MXFramework;
using System.Diagnostics;
using BasicDataNode;
using System.Collections;
using System.Windows.Forms;

namespace MXMessageClasses.DataPacks
{
	public class MX1_2_ReceiverDataPack : MXReceiverDataPack
	{
		#region Constants

		public const string KInputType = "InputType";

		#endregion

		#region Properties

		/// <summary>
		/// Index of this input's slot in the shared ReceiversParameters list.
		/// </summary>
		public int HwInputNumber;
		public bool HwNotMatch;
		public bool InputSyncStatus;
		public MX1_2_InputType InputType;
		public GuiParameters Parameters = new GuiParameters();
		public bool InputPsiInfoAvaliable;

		#endregion

		public MX1_2_ReceiverDataPack()
		{
		}

		public override DataNodeFolder SaveToDataNode(System.Collections.ArrayList ReceiversParameters)
		{
			DataNodeFolder DataNode = new DataNodeFolder(KReceiverDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
			DataNode.AddSubItem(new DataNodeItem(KInputType, ((int)InputType).ToString()));

			// Pads the list with nulls until HwInputNumber is a valid index. With Count 1 and
			// HwInputNumber 3, three nulls are added.
			while (ReceiversParameters.Count <= HwInputNumber)
				ReceiversParameters.Add(null);
			
			ReceiversParameters[HwInputNumber] = Parameters.GetParams(InputType);
		
			return DataNode;
		}

		public override void LoadFromDataNode(DataNodeFolder DataNode, System.Collections.ArrayList ReceiversParameters)
		{
			// The saved type number must equal the current InputType. On a mismatch a modal
			// message box is shown and Parameters stays unchanged.
			if ((int)InputType != Convert.ToInt32(DataNode.GetValueOfSubItem(KInputType)))
			{
				MessageBox.Show("Input number " + HwInputNumber + " has different type, parameters are not loaded");
				return;
			}

			// A list entry is used whenever the index exists, even if it holds null.
			if ((ReceiversParameters != null) && 
				(ReceiversParameters.Count > HwInputNumber))
				Parameters.Set(InputType, ReceiversParameters[HwInputNumber]);
			else
			{
				// Only QPSK has a fallback from the node's items; other types keep their current
				// values.
				switch (InputType)
				{
					case MX1_2_InputType.HW_INPUT_QPSK:
						Parameters.QpskGetParams.Frequency = Convert.ToUInt32(DataNode.GetValueOfSubItem(KInputFrequency));
						Parameters.QpskGetParams.LnbFrequency = Convert.ToUInt32(DataNode.GetValueOfSubItem(KLNBFrequency));
						Parameters.QpskGetParams.SymbolRate = Convert.ToUInt32(DataNode.GetValueOfSubItem(KSymbolRate));
						Parameters.QpskGetParams.LnbToneState = Convert.ToBoolean(DataNode.GetValueOfSubItem(KControl22Khz));
						Parameters.QpskGetParams.Viterbi = (MXViterbiType)Convert.ToInt32(DataNode.GetValueOfSubItem(KViterbi));
						Parameters.QpskGetParams.Polarization = (MXPolarizationType)Convert.ToInt32(DataNode.GetValueOfSubItem(KPolarization));
						break;
				}
			}

			// If the slot ended up null, for example from a null or wrong-class list entry, all
			// parameters are reset to fresh defaults.
			if (null == Parameters.GetParams(InputType))
			{	
				Debug.WriteLine("Input number " + HwInputNumber + " can not be loaded");
				Parameters = new GuiParameters();
			}
		}
	}
}
