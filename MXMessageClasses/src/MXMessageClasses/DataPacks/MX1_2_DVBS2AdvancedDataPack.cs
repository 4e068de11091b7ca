/*
 * Holds the advanced DVB-S2 tuning settings for one input; the field initializers set the default
 * DVB type, FEC and polarization. SaveToDataNode and LoadFromDataNode round-trip only InputId and
 * the three Pls values through an AdvancedDataPack folder. The frequency, symbol rate,
 * polarization, 22 kHz, multicast, redundancy and type fields are not written, and on load they
 * keep whatever values the object already holds.
 */
using System;
using MXMessageClasses;
using MXFramework;
using System.Windows.Forms;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
  public class MX1_2_DVBS2AdvancedDataPack
  {
    private const string KAdvancedDataPack = "AdvancedDataPack";
    private const string KPLS1Value = "Pls1Value";
    private const string KPLS2Value = "Pls2Value";
    private const string KPLS3Value = "Pls3Value";
    private const string KInputId = "InputId";

    /// <summary>
    /// InputId is a byte, so on load Convert.ToByte raises an OverflowException for any stored
    /// value above 255.
    /// </summary>
    public byte InputId = 0;

    public ulong Pls1Value;
    public ulong Pls2Value;
    public ulong Pls3Value;

    public bool Multicast = false;
    public GUI_DVB_TYPE DvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
    public GUI_DVB_TYPE PrefferedDvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
    public GUI_DVB_TUNER_FECRate_e FECCoding = GUI_DVB_TUNER_FECRate_e.TUNER_FEC_AUTO;

    public ulong uFrequency;
    public uint uLnbFrequency;
    public ulong uSymbolRate;
    public GUI_DVB_LNB_POLAR Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ;
    public GUI_DVB_LNB_22K _22KhzControl;
    public bool uRedundancy;

    public MX1_2_DVBS2AdvancedDataPack()
    {

    }

    public DataNodeFolder SaveToDataNode()
    {
      // The folder starts with empty sub-folder and item collections, which the AddSubItem calls
      // below fill.
      DataNodeFolder AdvancedInfo = new DataNodeFolder(KAdvancedDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());

      AdvancedInfo.AddSubItem(new DataNodeItem(KInputId, InputId.ToString()));
      AdvancedInfo.AddSubItem(new DataNodeItem(KPLS1Value, Pls1Value.ToString()));
      AdvancedInfo.AddSubItem(new DataNodeItem(KPLS2Value, Pls2Value.ToString()));
      AdvancedInfo.AddSubItem(new DataNodeItem(KPLS3Value, Pls3Value.ToString()));

      return AdvancedInfo;
    }

    public void LoadFromDataNode(DataNodeFolder DataNode)
    {
      InputId = Convert.ToByte(DataNode.GetValueOfSubItem(KInputId));
      // Each Pls text is parsed as a 32-bit unsigned number and then widened into the ulong field.
      Pls1Value = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPLS1Value));
      Pls2Value = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPLS2Value));
      Pls3Value = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPLS3Value));
    }
  }
}
