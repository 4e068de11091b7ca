/*
 * Defines status data packs. The base pack holds an alarm flag, general alarms and per-decoder
 * alarm lists. The MX-4/8/16 variant adds refresh flags, receiver status and CAM status, all set
 * once through its constructor and exposed read-only.
 */
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MXStatusDataPack
    {
        public bool AlarmPresent;
        
        public System.Collections.Specialized.StringCollection[] DecAlarms;
        public System.Collections.Specialized.StringCollection GenAlarms;

        public MXStatusDataPack()
        {
            this.GenAlarms = new System.Collections.Specialized.StringCollection();
            // The base constructor always allocates 16 empty per-decoder lists, the same count as
            // HW_MAX_NUMBER_OF_CHANNELS_NEW.
            this.DecAlarms = new System.Collections.Specialized.StringCollection[16];
            for (int i = 0; i < 16; i++)
                DecAlarms[i] = new System.Collections.Specialized.StringCollection();
            this.GenAlarms.Clear();
        }
    }
    #region MX-4/8/16 Status

    /// <summary>
    /// The base constructor runs first and builds the 16 empty lists, which this constructor then
    /// replaces with the caller's collections.
    /// </summary>
    public class MX4_16_StatusDataPack : MXStatusDataPack
    {
        private bool m_AlarmRefersh;
        private bool[] m_DecoderRefresh;
        private MXReceiverStatus m_ReceiverStatus;
        private MXCamStatus[] m_CamStatus;
        

        public MXReceiverStatus ReceiverStatus
        {
            get { return m_ReceiverStatus; }
        }

        public bool AlarmRefersh
        {
            get { return m_AlarmRefersh; }
        }

        /// <summary>
        /// The getter hands out the internal array, so callers can change the stored flags in
        /// place.
        /// </summary>
        public bool[] DecoderRefersh
        {
            get { return m_DecoderRefresh; }
        }

        public MXCamStatus[] CamStatus
        {
            get { return m_CamStatus; }
        }
        
        public MX4_16_StatusDataPack(bool m_AlarmPresent, bool AlarmRefresh, bool[] DecoderRefresh, System.Collections.Specialized.StringCollection m_GenAlarms, System.Collections.Specialized.StringCollection[] m_DecAlarms, MXReceiverStatus ReceiverStatus, MXCamStatus[] CamStatus)
        {
            // DecoderRefresh must be non-null; its elements are copied into a new array, so later
            // changes to the caller's array do not reach this pack.
            this.m_DecoderRefresh = new bool[DecoderRefresh.Length];

            AlarmPresent = m_AlarmPresent;
            this.m_AlarmRefersh = AlarmRefresh;

            for (int i = 0; i < DecoderRefresh.Length; i++)
                this.m_DecoderRefresh[i] = DecoderRefresh[i];

            // Unlike the refresh flags, the alarm collections, receiver status and CAM array are
            // stored as given, so the caller and this pack share them.
            GenAlarms = m_GenAlarms;
            DecAlarms = m_DecAlarms;
            this.m_ReceiverStatus = ReceiverStatus;
            this.m_CamStatus = CamStatus;
        }
    }
    #endregion
}
