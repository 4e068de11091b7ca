/*
 * Represents one elementary stream of a service as a mostly read-only record. The internal
 * constructor sets PID, bit rate, stream type, language and the encryption flag once; only AddInfo
 * can change afterwards. The raw stream type number is kept next to its mapped MXDataType and
 * stays available through OrigStreamType. CreateMXElementListViewItem turns the element into a
 * five-column ListView row, which MXElementCollection uses both for display and for its
 * duplicate-PID check.
 */
using System;
using MXFramework;
using System.Windows.Forms;

namespace MXMessageClasses.DataPacks
{
    public class MXElement
    {
        #region Members.

        private uint m_cPID;										// PID Value.
        private uint m_cBitRate;									// Element Bit Rate.
        private MXDataType m_cStreamType;							// Element Stream Type.
        private uint m_cOrigStreamType;
        private string m_cLanguage;								// Element Language.
        private bool m_cEncrypted;									// Is element Encrypted ?
        private MX1_2_PrvDataAdditionalInfo m_AddInfo;

        #endregion

        #region Accessors.

        public uint PID
        {
            get
            {
                return m_cPID;
            }
        }

        public uint BitRate
        {
            get
            {
                return m_cBitRate;
            }
        }

        public MXDataType StreamType
        {
            get
            {
                return m_cStreamType;
            }
        }

        public uint OrigStreamType
        {
            get
            {
                return m_cOrigStreamType;
            }
        }

        public string Language
        {
            get
            {
                return m_cLanguage;
            }
        }

        public bool Encrypted
        {
            get
            {
                return m_cEncrypted;
            }
        }

        public MX1_2_PrvDataAdditionalInfo AddInfo
        {
            get
            {
                return m_AddInfo;
            }
            set
            {
                m_AddInfo = value;
            }
        }

        #endregion

        #region Construction/Destruction.

        /// <summary>
        /// Internal, so elements are created only within this assembly, for example when a reply is
        /// parsed.
        /// </summary>
        internal MXElement(uint CurrPID, uint CurrBitRate, uint CurrStreamType, string CurrLanguage, 
                            bool CurrEncrypted, MX1_2_PrvDataAdditionalInfo CurrAddInfo)
        {
            m_cPID = CurrPID;
            m_cBitRate = CurrBitRate;
            // The numeric stream type is mapped through MXDataTypeConvertor, and the unmapped
            // number is stored beside it in m_cOrigStreamType.
            m_cStreamType = MXDataTypeConvertor.IntToMXDataType(CurrStreamType);
            m_cOrigStreamType = CurrStreamType;
            m_cLanguage = CurrLanguage;
            m_cEncrypted = CurrEncrypted;
            m_AddInfo = CurrAddInfo;
        }

        #endregion

        public ListViewItem CreateMXElementListViewItem(bool IsDec)
        {
            ListViewItem RetItem; 
            // Teletext and private data rows are labelled with their additional info; every other
            // type is labelled with its stream type name.
            switch (this.StreamType)
            {
                case MXDataType.Teletext:
                case MXDataType.PrivateData:
                    // Create new ListViewItem of Element.
                    RetItem = new ListViewItem(MX1_2_PrvDataAdditionalInfoConvertor.MX1_2_PrvDataAdditionalInfoToString(this.AddInfo));
                    break;
                default:
                    // Create new ListViewItem of Element.
                    RetItem = new ListViewItem(MXDataTypeConvertor.MXDataTypeToString(this.StreamType));
                    break;
            }

            // Fill the ListViewItem.
            RetItem.SubItems.Add(this.Language);
            // PID 256 shows as "256" in decimal mode and as "0x100" otherwise. ToUpper runs before
            // the prefix is added, so 511 becomes "0x1FF" with a lower-case x.
            if ( IsDec == true)
                RetItem.SubItems.Add(this.PID.ToString());
            else
                RetItem.SubItems.Add("0x" + Convert.ToString(this.PID, 16).ToUpper());
            RetItem.SubItems.Add(this.BitRate.ToString());

            if (this.Encrypted == true)
                RetItem.SubItems.Add("Yes");
            else
                RetItem.SubItems.Add("No");

            return RetItem;
        }

    }
}
