/*
 * Holds decoder settings for two inputs and converts them to and from a DataNodeFolder tree.
 * SaveToDataNode writes the decoder collection as a subfolder and writes each enum as its integer
 * text under a fixed item name. LoadFromDataNode reads the same names back and casts the integers
 * to the enums.
 */
using System;
using BasicDataNode;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    public class MXDecoderDataPack
    {
        public const string KDecoderDataPack = "DecoderDataPack";

        private const string KCAMInput1 = "CAMInput1";
        private const string KCAMInput2 = "CAMInput2";
        private const string KTSOutSource = "TSOutSource";
        private const string KIN1PacketLength = "IN1PacketLength";
        private const string KIN2PacketLength = "IN2PacketLength";

        public MXDecoderInfoCollection Decoders = new MXDecoderInfoCollection();

        /// <summary>
        /// Index 0 is saved under CAMInput1 and index 1 under CAMInput2. PacketLength pairs the
        /// same way with IN1PacketLength and IN2PacketLength.
        /// </summary>
        public MXInputType[] CAMInput = new MXInputType[2];

        public MXASIPacketLengthType[] PacketLength = new MXASIPacketLengthType[2];

        public MXTSOutSrcType TSOutSrc;

        public MXDecoderDataPack()
        {
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder DataNode = new DataNodeFolder(KDecoderDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            DataNode.AddSubFolder(Decoders.SaveToDataNode());
            // Enums are stored as integer strings; for example, an enum whose value is 3 is
            // written as "3".
            DataNode.AddSubItem(new DataNodeItem(KCAMInput1, ((int)CAMInput[0]).ToString()));
            DataNode.AddSubItem(new DataNodeItem(KCAMInput2, ((int)CAMInput[1]).ToString()));
            DataNode.AddSubItem(new DataNodeItem(KTSOutSource, ((int)TSOutSrc).ToString()));
            DataNode.AddSubItem(new DataNodeItem(KIN1PacketLength, ((int)PacketLength[0]).ToString()));
            DataNode.AddSubItem(new DataNodeItem(KIN2PacketLength, ((int)PacketLength[1]).ToString()));

            return DataNode;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // The subfolder is found by the literal name DecodersInfo, which must match the folder
            // name produced by Decoders.SaveToDataNode. An item value that is not integer text
            // makes Convert.ToInt32 throw.
            Decoders.LoadFromDataNode(DataNode.GetSubFolderByName("DecodersInfo"));
            CAMInput[0] = (MXInputType)Convert.ToInt32(DataNode.GetValueOfSubItem(KCAMInput1));
            CAMInput[1] = (MXInputType)Convert.ToInt32(DataNode.GetValueOfSubItem(KCAMInput2));
            TSOutSrc = (MXTSOutSrcType)Convert.ToInt32(DataNode.GetValueOfSubItem(KTSOutSource));
            PacketLength[0] = (MXASIPacketLengthType)Convert.ToInt32(DataNode.GetValueOfSubItem(KIN1PacketLength));
            PacketLength[1] = (MXASIPacketLengthType)Convert.ToInt32(DataNode.GetValueOfSubItem(KIN2PacketLength));
        }
    }
}
