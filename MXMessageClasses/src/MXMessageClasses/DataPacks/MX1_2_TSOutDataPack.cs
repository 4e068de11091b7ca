/*
 * Holds a TS output id and its input source as two bytes and round-trips them through a
 * DataNodeFolder named "TSOutDataPack", whose items are keyed by the string constants below.
 */
using System;
using BasicDataNode;


namespace MXMessageClasses.DataPacks
{
    public class MX1_2_TSOutDataPack
    {
        private const string KTSoutId = "TSOutId";
        private const string KInputSrc = "InputSrc";
        private const string KTSOutDataPack = "TSOutDataPack";

        public byte TSoutId;
        public byte InputSrc;

        //ctor
        public MX1_2_TSOutDataPack()
        {
        }

        #region XML Serialization
        /// <summary>
        /// Both bytes are written as decimal text, for example InputSrc 3 becomes the item value
        /// "3".
        /// </summary>
        public BasicDataNode.DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder Ret;
            Ret = new DataNodeFolder(KTSOutDataPack,  new DataNodeFolderCollection(), new DataNodeItemCollection());
            Ret.AddSubItem(new DataNodeItem(KInputSrc, InputSrc.ToString()));
            Ret.AddSubItem(new DataNodeItem(KTSoutId,  TSoutId.ToString()));
            return Ret;
        }

        /// <summary>
        /// Convert.ToByte throws on text that is not a number or exceeds 255, and nothing here
        /// catches it.
        /// </summary>
        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            InputSrc= Convert.ToByte(DataNode.GetValueOfSubItem(KInputSrc));
            TSoutId = Convert.ToByte(DataNode.GetValueOfSubItem(KTSoutId));
        }
        #endregion
    }
}
