/*
 * Builds a fixed table of 32 board-input slots for one unit and answers lookups between slot ids
 * and display names. The constructor fills every slot from the given input-type array, then
 * overwrites particular slots with CAM entries from the unit's CAM config. When the config's card
 * type is MX1_2_8_BB_ASI, it also overwrites slots with MUX and descrambler entries. A slot whose
 * type is 0 counts as absent, so the list queries skip it. The list queries sort a copy of the
 * table by type and then by slot index, and return the names of the slots that remain.
 */
using System;
using MXMessageClasses.DataPacks;

namespace MXFramework
{
	public class MXBoardInputs
	{
		public const int MaxBoardInputs = 32;

		/// <summary>
		/// Sorts by type first and by slot index only within the same type, so all inputs of one
		/// type are listed together. For example, two boards of the same type in slots 3 and 1 sort
		/// with slot 1 first.
		/// </summary>
		private class MXBoard : IComparable
		{
			public string name;
			public MX1_2_BoardInputs_NEW index;
			public MX_Xtream_InputType type;

			/// <summary>
			/// The argument is cast directly to MXBoard, so passing any other type throws
			/// InvalidCastException.
			/// </summary>
			public int CompareTo(Object obj)
			{
				MXBoard otherBoard = (MXBoard)obj;
				int compareVal1 = this.type.CompareTo(otherBoard.type);
				if (0 != compareVal1) return compareVal1;
				return index.CompareTo(otherBoard.index);
			}
		}

		/// <summary>
		/// Each array position equals the numeric value of the slot's MX1_2_BoardInputs_NEW id.
		/// AddInputs creates an object in every position, and AddBoardInput depends on those
		/// objects already existing.
		/// </summary>
		private MXBoard[] m_boards = new MXBoard[MaxBoardInputs];

		/// <summary>
		/// The order of calls matters: AddInputs must run first because it is the only step that
		/// creates the slot objects. The later steps only change fields of existing slots, and they
		/// overwrite whatever AddInputs put there. An inputTypes array longer than MaxBoardInputs
		/// throws IndexOutOfRangeException.
		/// </summary>
		public MXBoardInputs(MXUnit unit, MX1_2_InputType[] inputTypes)
		{
			AddInputs(inputTypes);
			AddCamInputs(unit);
			AddMuxOutputsToInputs(unit);
			// The config is fetched again here; if it is null, the descrambler step is skipped.
			MXMessageClasses.DataPacks.MXConfigDataPack cfg = unit.SaveToConfigDataPack();
			//Add the descrambler thing only on an Xtream
			if (cfg != null)
				switch (cfg.CardType)
				{
					case MXCardType.MX1_2_8_BB_ASI:
						{
							AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_DSCR,
								"DESCRAMBLER",
								MX_Xtream_InputType.HW_INPUT_DSCR);
						}
						break;
					default:
						{
							//nada for others
						}
						break;
				}
		}

		/// <summary>
		/// The four MUX entries go into their own fixed slots. They are added only for that one
		/// card type, and nothing is added when the config is null.
		/// </summary>
		private void AddMuxOutputsToInputs(MXUnit unit)
		{
			//Add the MUX outputs but only on an Xtream
			MXMessageClasses.DataPacks.MXConfigDataPack cfg = unit.SaveToConfigDataPack();
			if (cfg == null) return;
			switch (cfg.CardType)
			{
				case MXCardType.MX1_2_8_BB_ASI:
					{
						AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_1,
							"MUX 1",
						  MX_Xtream_InputType.HW_INPUT_MUX);
						AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_2,
							"MUX 2",
							MX_Xtream_InputType.HW_INPUT_MUX);
						AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_3,
							"MUX 3",
							MX_Xtream_InputType.HW_INPUT_MUX);
						AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_4,
							"MUX 4",
							MX_Xtream_InputType.HW_INPUT_MUX);
					}
					break;
				default:
					{
						//nada for others
					}
					break;
			}
		}

		/// <summary>
		/// Each slot's type is copied from the input array and its index is set to its own
		/// position.
		/// </summary>
		private void AddInputs(MX1_2_InputType[] inputTypes)
		{
			byte boardIndex;

			// Each input type has its own counter, so names are numbered separately per type. For
			// example, the types [ASI, QAM, ASI] produce the names "<ASI text> 1", "<QAM text> 1"
			// and "<ASI text> 2".
			Int32 monitorID = 1;
			Int32 genComID = 1;
			Int32 lcdID = 1;
			Int32 encoderID = 1;
			Int32 swID = 1;
			Int32 vgaID = 1;
			Int32 dummyID = 1;
			Int32 qamID = 1;
			Int32 comoID = 1;
			Int32 comcID = 1;
			Int32 ptEncID = 1;
			Int32 ancDataID = 1;

			for (boardIndex = 0; boardIndex < inputTypes.Length;
						boardIndex++)
			{
				m_boards[boardIndex] = new MXBoard();
				// This is a cast of the numeric value from one enum to the other, so the two enums
				// must give the same number to the same kind of input.
				m_boards[boardIndex].type = (MX_Xtream_InputType)inputTypes[
					boardIndex];
				m_boards[boardIndex].index = (MX1_2_BoardInputs_NEW)boardIndex;

				// HW_INPUT_NONE gets an empty name. Any type not listed in this switch keeps a
				// null name.
				switch (inputTypes[boardIndex])
				{
					case MX1_2_InputType.HW_INPUT_ASI:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + encoderID.ToString();
							encoderID++;
							break;
						}
					case MX1_2_InputType.HW_INPUT_FASI:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + dummyID.ToString();
							dummyID++;
							break;
						}
					case MX1_2_InputType.HW_INPUT_QPSK:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + genComID.ToString();
							genComID++;
							break;
						}
					case MX1_2_InputType.HW_INPUT_8PSK:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + swID.ToString();
							swID++;
							break;
						}
					case MX1_2_InputType.HW_INPUT_DS3:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + lcdID.ToString();
							lcdID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_E3:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + vgaID.ToString();
							vgaID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_QAM:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + qamID.ToString();
							qamID++;
							break;
						}
					case MX1_2_InputType.HW_INPUT_IP:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + monitorID.ToString();
							monitorID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_HDD:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + comoID.ToString();
							comoID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_GE:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + comcID.ToString();
							comcID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_DVBT:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + ptEncID.ToString();
							ptEncID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_DVB_S2:
						{
							m_boards[boardIndex].name =
								MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(
								inputTypes[boardIndex]) + " " + ancDataID.ToString();
							ancDataID++;
							break;
						}

					case MX1_2_InputType.HW_INPUT_NONE:
						{
							m_boards[boardIndex].name = "";
							break;
						}
				}
			}

			//nullify the rest
			for (; boardIndex < MaxBoardInputs; boardIndex++)
			{
				// Slots past the end of the input array get type 0, which the list queries treat
				// as absent, and an empty name.
				m_boards[boardIndex] = new MXBoard();
				m_boards[boardIndex].type = (MX_Xtream_InputType)0;
				m_boards[boardIndex].index = (MX1_2_BoardInputs_NEW)boardIndex;
				m_boards[boardIndex].name = "";
			}
		}

		/// <summary>
		/// The id's numeric value picks the slot, so it must be below MaxBoardInputs. The slot's
		/// object must already have been created by AddInputs.
		/// </summary>
		private void AddBoardInput(MX1_2_BoardInputs_NEW id,
			string name,
			MX_Xtream_InputType type)
		{
			int idVal = (int)id;
			m_boards[idVal].name = name;
			m_boards[idVal].type = type;
			m_boards[idVal].index = id;
		}

		/// <summary>
		/// The CAMs are added in a chain: a CAM is checked only when the one before it is enabled.
		/// For example, CAMCfg {true, false, true, true} adds only CAM 1. If the config is not an
		/// MX1_2_ConfigDataPack, the as cast gives null and indexing CAMCfg throws.
		/// </summary>
		private void AddCamInputs(MXUnit unit)
		{
			//Add the CAMs
            if ((unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).CAMCfg[0])
            {
                AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_1,
                    "CAM 1",
                    MX_Xtream_InputType.HW_INPUT_CAM);
                    if ((unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).CAMCfg[1])
                    {
                        AddBoardInput(MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_2,
                            "CAM 2",
                            MX_Xtream_InputType.HW_INPUT_CAM);
                        if ((unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).CAMCfg[2])
                        {
                            AddBoardInput(
                                MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_3,
                                "CAM 3",
                                MX_Xtream_InputType.HW_INPUT_CAM);
                            if ((unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).CAMCfg[3])
                            {
                                AddBoardInput(
                                    MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_4,
                                    "CAM 4",
                                    MX_Xtream_InputType.HW_INPUT_CAM);
                            }
                        }
                    }
            }
        }

		/// <summary>
		/// Sorts a copy so that m_boards keeps its slot order, which GetBoardInput and GetInputName
		/// depend on. The names are collected into a scratch array and then trimmed to the number
		/// actually found.
		/// </summary>
		public object[] GetAvailableInputs()
		{
			string[] inputsNames = new string[MaxBoardInputs];
			int index = 0;
			MXBoard[] boards = (MXBoard[])m_boards.Clone();
			Array.Sort(boards);
			foreach (MXBoard board in boards)
			{
				// A type of 0 marks a slot that holds no present input.
				if (((MX_Xtream_InputType)0) ==
					board.type) continue;	//board not installed or enabled
				inputsNames[index] = board.name;
				index++;
			}

			string[] ret = new string[index];

			for (int i = 0; i < index; i++)
			{
				ret[i] = inputsNames[i];
			}

			return ret;
		}

		/// <summary>
		/// Searches the unsorted table in slot order and returns the first slot whose name is
		/// equal. If no slot matches, it returns INPUT_SRC_NOT_EXIST.
		/// </summary>
		public MX1_2_BoardInputs_NEW GetBoardInput(string name)
		{
			foreach (MXBoard board in m_boards)
			{
				if (name == board.name) return board.index;
			}

			//Not found
			return MX1_2_BoardInputs_NEW.INPUT_SRC_NOT_EXIST;
		}

		/// <summary>
		/// CAM slots 1 to 4 and the descrambler map to specific consumer ids. Every other value,
		/// whether listed or caught by the default case, is converted by casting its numeric value.
		/// </summary>
		public static MXServiceConsumers GetConsumerID(
			MX1_2_BoardInputs_NEW BoardInput)
		{
			switch (BoardInput)
			{
				case MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_1: return
							MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT1;
				case MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_2: return
							MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT2;
				case MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_3: return
							MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT3;
				case MX1_2_BoardInputs_NEW.INPUT_SRC_CAM_4: return
							MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT4;
				case MX1_2_BoardInputs_NEW.INPUT_SRC_DSCR: return
										MXServiceConsumers.GUI_PSI_DESCRAMBLER_1;

				case MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_1:
				case MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_2:
				case MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_3:
				case MX1_2_BoardInputs_NEW.INPUT_SRC_MUX_4:
				case MX1_2_BoardInputs_NEW.BoardInputs_HSEMV:
				case MX1_2_BoardInputs_NEW.BoardInputs_HSEMA1:
				case MX1_2_BoardInputs_NEW.BoardInputs_HSEMA2:
				case MX1_2_BoardInputs_NEW.BoardInputs_HSEMA3:
				case MX1_2_BoardInputs_NEW.BoardInputs_HSEMA4:
				case MX1_2_BoardInputs_NEW.BoardInputs_COMCPool1:
				case MX1_2_BoardInputs_NEW.BoardInputs_COMCPool2:
				case MX1_2_BoardInputs_NEW.BoardInputs_COMCPool3:
				case MX1_2_BoardInputs_NEW.BoardInputs_COMCPool4:
				case MX1_2_BoardInputs_NEW.BoardInputs_COMCPool5:
					return (MXServiceConsumers)BoardInput;

				default: return (MXServiceConsumers)BoardInput;
			}
		}

		/// <summary>
		/// Reads the slot by its position; an index of MaxBoardInputs or more throws
		/// IndexOutOfRangeException.
		/// </summary>
		public string GetInputName(byte index)
		{
			return m_boards[index].name;
		}

		/// <summary>
		/// A null list counts as matching nothing, so nothing is excluded by type.
		/// </summary>
		private bool IsTypeListed(MX_Xtream_InputType theType,
			MX_Xtream_InputType[] amongTypes)
		{
			if (null == amongTypes) return false;

			foreach (MX_Xtream_InputType type in amongTypes)
			{
				if (type == theType) return true;
			}
			return false;
		}

		/// <summary>
		/// A null list counts as matching nothing, so nothing is excluded by name.
		/// </summary>
		private bool IsNameListed(string theName, string[] amongNames)
		{
			if (null == amongNames) return false;

			foreach (string name in amongNames)
			{
				if (name == theName) return true;
			}
			return false;
		}

		/// <summary>
		/// Works like GetAvailableInputs but also skips a board whose type is in types or whose
		/// name is in names. Either list may be null, which turns that filter off.
		/// </summary>
		public object[] GetAvailableInputsExluding(string[] names,
			MX_Xtream_InputType[] types)
		{
			string[] inputsNames = new string[MaxBoardInputs];
			int index = 0;
			MXBoard[] boards = (MXBoard[])m_boards.Clone();
			Array.Sort(boards);
			foreach (MXBoard board in boards)
			{

				if (((MX_Xtream_InputType)0) == board.type)
				{
					continue;	//board not installed or enabled
				}

				if (IsTypeListed(board.type, types)) continue;
				if (IsNameListed(board.name, names)) continue;

				inputsNames[index] = board.name;
				index++;
			}

			string[] ret = new string[index];

			for (int i = 0; i < index; i++)
			{
				ret[i] = inputsNames[i];
			}

			return ret;
		}
	}
}
