/*
 * Keeps an ordered list of MXDecoderOutput objects behind a virtual admission check and converts
 * that list to and from a DataNodeFolder tree. Every add path (single item, another collection, or
 * a loaded folder) goes through AddDecoderOutput, so CanAddDecoderOutput decides what enters.
 * Saving writes one subfolder per output, in list order, under a folder named by
 * KDecoderOutputCollection. Loading rebuilds one output per subfolder and appends it.
 */
using System;
using System.Collections.Generic;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MXDecoderOutputCollection : System.Collections.IEnumerable
    {
        /// <summary>
        /// Name of the folder that SaveToDataNode produces; LoadFromDataNode reads subfolders
        /// without checking this name.
        /// </summary>
        public const string KDecoderOutputCollection = "DecodersOutput";

        /// <summary>
        /// Untyped list; the indexer casts each element back to MXDecoderOutput, which holds
        /// because the add methods only take that type.
        /// </summary>
        System.Collections.ArrayList m_DecoderOutputList;

        public MXDecoderOutputCollection()
        {
            m_DecoderOutputList = new System.Collections.ArrayList();
        }

        #region Implementation of the IEnumerable

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_DecoderOutputList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Read-only; an index outside 0 to Count-1 throws from the ArrayList.
        /// </summary>
        public MXDecoderOutput this[int Index]
        {
            get { return (MXDecoderOutput)m_DecoderOutputList[Index]; }

        }

        /// <summary>
        /// Hook for subclasses to filter additions; outputs it rejects are silently dropped.
        /// </summary>
        public virtual bool CanAddDecoderOutput(MXDecoderOutput DecoderOutputToAdd)
        {
            return true;
        }

        public void AddDecoderOutput(MXDecoderOutput ToAddDecoderOutput)
        {
            if (CanAddDecoderOutput(ToAddDecoderOutput))
                m_DecoderOutputList.Add(ToAddDecoderOutput);
        }

        /// <summary>
        /// Each item is offered separately, so items that CanAddDecoderOutput rejects are skipped
        /// while the rest are still added.
        /// </summary>
        public void AddDecoderOutputs(MXDecoderOutputCollection ToAddDecoderOutputs)
        {
            foreach (MXDecoderOutput DecoderOutput in ToAddDecoderOutputs)
                AddDecoderOutput(DecoderOutput);
        }

        /// <summary>
        /// Items after Index shift down by one, so removing index 0 from three items leaves the old
        /// 1 and 2 at 0 and 1.
        /// </summary>
        public void RemoveAtDecoderOutput(int Index)
        {
            m_DecoderOutputList.RemoveAt(Index);
        }

        /// <summary>
        /// Can't use AddRange because every item has to pass CanAddDecoderOutput.
        /// </summary>
        public void AddDecoderOutputCollection(MXDecoderOutputCollection Collection)
        {
            foreach (MXDecoderOutput DecoderOutput in Collection)
                AddDecoderOutput(DecoderOutput); // Can't use m_DecoderOutputList.AddRange because CanAddDecoderOutput must be executed
        }

        public int Count
        {
            get { return m_DecoderOutputList.Count; }
        }

        public void Clear()
        {
            m_DecoderOutputList.Clear();
        }

        // Serialization
        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder Ret;
            Ret = new DataNodeFolder(KDecoderOutputCollection, new DataNodeFolderCollection(), new DataNodeItemCollection());
            // Subfolders follow list order, so reloading restores the same order among the outputs
            // that pass the check.
            foreach (MXDecoderOutput DecoderOutput in m_DecoderOutputList)
                Ret.AddSubFolder(DecoderOutput.SaveToDataNode());

            return Ret;
        }

        /// <summary>
        /// Appends to the current contents, so call Clear first to replace them.
        /// </summary>
        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // A folder with no subfolders adds nothing and leaves the current contents unchanged.
            for (int Index = 0; Index < DataNode.SubFolders.Count; Index++)
            {
                // Each output is loaded before it is offered to AddDecoderOutput.
                MXDecoderOutput DecoderOutput = new MXDecoderOutput();
                DecoderOutput.LoadFromDataNode(DataNode.SubFolders[Index]);
                AddDecoderOutput(DecoderOutput);
            }
        }
    }
}
