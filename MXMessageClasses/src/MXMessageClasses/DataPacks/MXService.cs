using System;
using System.Windows.Forms;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// Service Class. If a PAT/PMT message is received by an MX DataReceiver than a list of services found at stream is filled
    /// </summary>
    public class MXService
    {
        #region Members
        private UInt32 m_ServicePMTPID;
        private string m_ServiceName;
        private UInt32 m_ServiceBitRate;
        private UInt32 m_ServiceType;
        private string m_ServiceProviderName;
        private UInt32 m_ServicePCRPID;
        private bool m_ServiceFError;
        private UInt32 m_ServiceID;
        #endregion

        #region Properties
        /// <summary>
        /// Service PMT PID. Gives the <see cref="uint"/> PMT PID of the service
        /// </summary>
        public UInt32 ServicePMTPID
        {
            get
            {
                return m_ServicePMTPID;
            }
        }

        /// <summary>
        /// Service Name. Gives the <see cref="string"/> name of the service
        /// </summary>
        public string ServiceName
        {
            get
            {
                return m_ServiceName;
            }
        }

        /// <summary>
        /// Service bit rate in bits/second
        /// </summary>
        public UInt32 ServiceBitRate
        {
            get
            {
                return m_ServiceBitRate;
            }
        }

        /// <summary>
        /// Service Type
        /// </summary>
        public UInt32 ServiceType
        {
            get
            {
                return m_ServiceType;
            }
        }

        /// <summary>
        /// Service Provider Name
        /// </summary>
        public string ServiceProviderName
        {
            get
            {
                return m_ServiceProviderName;
            }
        }

        /// <summary>
        /// Service PCR PID
        /// </summary>
        public UInt32 ServicePCRPID
        {
            get
            {
                return m_ServicePCRPID;
            }
        }

        /// <summary>
        /// Service Free Error Editing
        /// </summary>
        public bool ServiceFError
        {
            get
            {
                return m_ServiceFError;
            }
        }

        /// <summary>
        /// Service ID, shown in decimal or hex by the list view builders below.
        /// </summary>
        public UInt32 ServiceID
        {
            get
            {
                return m_ServiceID;
            }
        }
        #endregion

        /// <summary>
        /// Constructor for a Class <see cref="MXService"/>
        /// </summary>
        /// <param name="RServiceID">RService ID</param>
        /// <param name="RServicePMTPID">RService PMT PID</param>
        /// <param name="RServiceName">RService Name</param>
        /// <param name="RServiceBitRate">RService Bit Rate</param>
        /// <param name="RServiceProviderName">RService Provider Name</param>
        /// <param name="RServiceType">RService Type</param>
        /// <param name="RServicePCRPID">RService PCR PID</param>
        /// <param name="RServiceFError">RService Free Error Editing</param>
        public MXService(UInt32 RServiceID, UInt32 RServicePMTPID, string RServiceName, UInt32 RServiceBitRate, string RServiceProviderName, UInt32 RServiceType, UInt32 RServicePCRPID, bool RServiceFError)
        {
            // All values are fixed at construction; the properties have no setters, so a changed
            // service needs a new instance.
            m_ServiceID = RServiceID;
            m_ServicePMTPID = RServicePMTPID;
            m_ServiceName = RServiceName;
            m_ServiceBitRate = RServiceBitRate;
            m_ServiceProviderName = RServiceProviderName;
            m_ServiceType = RServiceType;
            m_ServicePCRPID = RServicePCRPID;
            m_ServiceFError = RServiceFError;
        }

        /// <summary>
        /// Creating a <see cref="ListViewItem"/> that contains the MX Service 
        /// </summary>
        /// <param name="IsDec">The Current View mode of MxView</param>
        /// <returns></returns>
        public ListViewItem CreateMXServiceListViewItem(bool IsDec)
        {
            // Column order here must match the list view's columns: name, provider, ID, type, PMT
            // PID, PCR PID, bit rate, FError.
            ListViewItem ReSltLvItm = new ListViewItem(ServiceName);

            ReSltLvItm.SubItems.Add(ServiceProviderName);
            // IsDec picks decimal text; otherwise IDs are shown as uppercase hex with a 0x prefix,
            // e.g. 4660 becomes "0x1234".
            if (IsDec)
                ReSltLvItm.SubItems.Add(ServiceID.ToString());
            else
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServiceID, 16).ToUpper());
            // Service type is always shown in decimal, whatever the view mode.
            ReSltLvItm.SubItems.Add(ServiceType.ToString());
            if (IsDec)
            {
                ReSltLvItm.SubItems.Add(ServicePMTPID.ToString());
                ReSltLvItm.SubItems.Add(ServicePCRPID.ToString());
            }
            else
            {
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServicePMTPID, 16).ToUpper());
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServicePCRPID, 16).ToUpper());
            }
            ReSltLvItm.SubItems.Add(ServiceBitRate.ToString());
            // Shown as the bool's text, "True" or "False".
            ReSltLvItm.SubItems.Add(ServiceFError.ToString());
            return ReSltLvItm;
        }

        /// <summary>
        /// Creating a <see cref="ListViewItem"/> that contains the MX Service with out FError (for Ip Output)
        /// </summary>
        /// <param name="IsDec">The Current View mode of MxView</param>
        /// <returns></returns>
        public ListViewItem CreateMXServiceListViewItemForIPOut(bool IsDec)
        {
            // Same columns as CreateMXServiceListViewItem but without the final FError column, so
            // the IP output list needs one column fewer.
            ListViewItem ReSltLvItm = new ListViewItem(ServiceName);

            ReSltLvItm.SubItems.Add(ServiceProviderName);
            if (IsDec)
            {
                ReSltLvItm.SubItems.Add(ServiceID.ToString());
            }
            else
            {
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServiceID, 16).ToUpper());
            }
            ReSltLvItm.SubItems.Add(ServiceType.ToString());
            if (IsDec)
            {
                ReSltLvItm.SubItems.Add(ServicePMTPID.ToString());
                ReSltLvItm.SubItems.Add(ServicePCRPID.ToString());
            }
            else
            {
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServicePMTPID, 16).ToUpper());
                ReSltLvItm.SubItems.Add("0x" + Convert.ToString(ServicePCRPID, 16).ToUpper());
            }
            ReSltLvItm.SubItems.Add(ServiceBitRate.ToString());

            return ReSltLvItm;
        }
    }

}
