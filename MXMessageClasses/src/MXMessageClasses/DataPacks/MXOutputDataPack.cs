/*
 * Holds the output settings: genlock, screen type, a decoder output collection, four quad PID
 * entries, a 4 by 4 grid of mosaic PID entries and two mosaic timing values. It stores them in a
 * DataNodeFolder tree. SaveToDataNode writes subfolders and items in a fixed order.
 * LoadFromDataNode reads the items by name but the two PID subfolders by position, so the two
 * methods must be changed together.
 */
using System;
using BasicDataNode;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using System.Windows.Forms;

namespace MXMessageClasses.DataPacks
{
    public class MXOutputDataPack
    {
        public const string KOutputDataPack = "OutputDataPack";

        private const string KGenLock = "GenLock";
        private const string KScreenType = "ScreenType";
        private const string KMosaic10RndOverTime1 = "Mosaic10RndOverTime1";
        private const string KMosaic10RndOverTime2 = "Mosaic10RndOverTime2";
        private const string KQuadPids = "QuadPids";
        private const string KQuadPid = "QuadPid";
        private const string KMosaicPids = "MosaicPids";
        private const string KMosaicPid = "MosaicPid";
        
        /// <summary>
        /// genlock type to set
        /// </summary>
        public MXGenLockType GenLock;

        /// <summary>
        /// Screen Type: Mosaic or normal
        /// </summary>
        public MXScreenType ScreenType;
        
        public MXDecoderOutputCollection DecoderOutput = new MXDecoderOutputCollection();

        /// <summary>
        /// Entries 0 to 3 keep this order as children of the saved QuadPids folder.
        /// </summary>
        public MXMosaicPids[] QuadPids = new MXMosaicPids[4];

        public MXMosaicPids[,] MosaicPids = new MXMosaicPids[4, 4];

        public int Mosaic10RndOverTime1;

        public int Mosaic10RndOverTime2;

        /// <summary>
        /// Creates every PID entry with PID 0, a space-filled service name and no encryption, so
        /// saving and loading never meet a null entry. The screen type starts as Normal and genlock
        /// as OFF.
        /// </summary>
        public MXOutputDataPack()
        {
            for (int i = 0; i < 4; i++)
            {
                QuadPids[i] = new MXMosaicPids();
                QuadPids[i].PID = 0;
                QuadPids[i].ServiceName = "                                ";
                QuadPids[i].ServicePID = 0;
                QuadPids[i].Encrypted = false;
            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    MosaicPids[i, j] = new MXMosaicPids();
                    MosaicPids[i, j].PID = 0;
                    MosaicPids[i, j].ServiceName = "                                ";
                    MosaicPids[i, j].ServicePID = 0;
                    MosaicPids[i, j].Encrypted = false;
                }
            }
            Mosaic10RndOverTime1 = 0;
            Mosaic10RndOverTime2 = 0;
            ScreenType = MXScreenType.Normal;
            GenLock = MXGenLockType.OFF;
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder DataNode = new DataNodeFolder(KOutputDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // The subfolders come out in the order DecoderOutput, QuadPids, MosaicPids, at indexes
            // 0, 1 and 2. LoadFromDataNode depends on indexes 1 and 2, so no new subfolder may be
            // added ahead of them.
            DataNode.AddSubFolder(DecoderOutput.SaveToDataNode());
            DataNode.AddSubItem(new DataNodeItem(KGenLock, ((int)GenLock).ToString()));
            DataNode.AddSubItem(new DataNodeItem(KScreenType, ((int)ScreenType).ToString()));
            DataNode.AddSubFolder(SaveQuadPidsToDataNode());
            DataNode.AddSubFolder(SaveMosaicPidsToDataNode());
            DataNode.AddSubItem(new DataNodeItem(KMosaic10RndOverTime1, Mosaic10RndOverTime1.ToString()));
            DataNode.AddSubItem(new DataNodeItem(KMosaic10RndOverTime2, Mosaic10RndOverTime2.ToString()));


            return DataNode;
        }

        private DataNodeFolder SaveQuadPidsToDataNode()
        {
            DataNodeFolder DataNode = new DataNodeFolder(KQuadPids, new DataNodeFolderCollection(), new DataNodeItemCollection());
            foreach (MXMosaicPids QuadPid in QuadPids)
                DataNode.AddSubFolder(QuadPid.SaveToDataNode());
            return DataNode;
        }

        private DataNodeFolder SaveMosaicPidsToDataNode()
        {
            DataNodeFolder DataNode = new DataNodeFolder(KMosaicPids, new DataNodeFolderCollection(), new DataNodeItemCollection());
            // Writes the grid row by row, so entry [i, j] becomes child i * 4 + j.
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    DataNode.AddSubFolder(MosaicPids[i, j].SaveToDataNode());
            return DataNode;
        }

        /// <summary>
        /// A file saved without a screen type loads it as Normal.
        /// </summary>
        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // The decoder outputs are looked up by the literal name DecodersOutput, which must
            // match the folder name that DecoderOutput.SaveToDataNode writes.
            DecoderOutput.LoadFromDataNode(DataNode.GetSubFolderByName("DecodersOutput"));
            GenLock = (MXGenLockType)Convert.ToInt32(DataNode.GetValueOfSubItem(KGenLock));
            ScreenType = (MXScreenType)Convert.ToInt32(DataNode.GetValueOfSubItem(KScreenType));
            Mosaic10RndOverTime1 = Convert.ToInt32(DataNode.GetValueOfSubItem(KMosaic10RndOverTime1));
            Mosaic10RndOverTime2 = Convert.ToInt32(DataNode.GetValueOfSubItem(KMosaic10RndOverTime2));
            // These lookups go by position: index 1 is the QuadPids folder and index 2 the
            // MosaicPids folder only while SaveToDataNode keeps its order.
            LoadQuadPidsFromDataNode(DataNode.SubFolders[1]);
            LoadMosaicPidsFromDataNode(DataNode.SubFolders[2]);
        }

        private void LoadQuadPidsFromDataNode(DataNodeFolder DataNode)
        {
            // A wrong child count shows a message box and leaves all entries with their previous
            // values; no exception is raised.
            if (DataNode.SubFolders.Count != 4)
                MessageBox.Show("There should be 4 Quad Pids", "DataNode Load Error");
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    QuadPids[i].LoadFromDataNode(DataNode.SubFolders[i]);
                }
            }
        }

        private void LoadMosaicPidsFromDataNode(DataNodeFolder DataNode)
        {
            if (DataNode.SubFolders.Count != 16)
                MessageBox.Show("There should be 16 Mosaic Pids", "DataNode Load Error");
            else
            {
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        MosaicPids[i, j].LoadFromDataNode(DataNode.SubFolders[(i * 4) + j]);
            }
        }
    }
}
