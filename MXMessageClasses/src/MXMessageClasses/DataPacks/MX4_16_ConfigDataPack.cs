/*
 * Carries a card's configuration as read-only values. These are the software and hardware version
 * and revision, the output and input database types, the output type, the decryption type and the
 * RF type, plus the card type stored through the MXConfigDataPack base. All values are set once by
 * the internal constructor, so only code in this assembly can create one, and this class offers no
 * way to change the values afterwards.
 */
using System;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// MX4_16_Config Data Pack. Holds the information about the output
    /// </summary>
    public class MX4_16_ConfigDataPack : MXConfigDataPack
    {
        /// <summary>
        /// Backing fields for the get-only properties below; in this class only the constructor
        /// writes them.
        /// </summary>
        private int m_SwVersion;
        private int m_SwRevision;
        private int m_HwVersion;
        private int m_HwRevision;
        private MXOutDbType m_OutDbType;
        private MXOutputType m_OutputType;
        private MXInDbType m_InDbType;
        private MXDecryptionType m_DecryptionType;
        private MXRfType m_RfType;

        /// <summary>
        ///  Software Version CAM property
        /// </summary>
        public int SwVersion
        {
            get
            {
                return m_SwVersion;
            }
        }

        /// <summary>
        /// Software Revision CAM property
        /// </summary>
        public int SwRevision
        {
            get
            {
                return m_SwRevision;
            }
        }

        /// <summary>
        /// Hardware Version CAM property
        /// </summary>
        public int HwVersion
        {
            get
            {
                return m_HwVersion;
            }
        }

        /// <summary>
        /// Hardware Revision CAM property
        /// </summary>
        public int HwRevision
        {
            get
            {
                return m_HwRevision;
            }
        }

        public MXOutDbType OutDbType
        {
            get
            {
                return m_OutDbType;
            }
        }

        public MXOutputType OutputType
        {
            get
            {
                return m_OutputType;
            }
        }

        public MXInDbType InDbType
        {
            get
            {
                return m_InDbType;
            }
        }

        public MXDecryptionType DecryptionType
        {
            get
            {
                return m_DecryptionType;
            }
        }

        public MXRfType RfType
        {
            get
            {
                return m_RfType;
            }
        }



        /// <summary>
        /// The parameters share names with the properties, so inside this body those names mean the
        /// parameters. Values must therefore go to the m_ fields, since a line such as SwVersion =
        /// SwVersion would only assign the parameter to itself.
        /// </summary>
        internal MX4_16_ConfigDataPack(MXCardType m_CardType, int SwVersion, int SwRevision, int HwVersion, int HwRevision, MXOutDbType OutDbType, MXOutputType OutputType, MXInDbType InDbType, MXDecryptionType DecryptionType, MXRfType RfType) 
        {
            // CardType belongs to the base class; m_CardType here is the parameter, not a field.
            CardType = m_CardType;
            m_SwVersion = SwVersion;
            m_SwRevision = SwRevision;
            m_HwVersion = HwVersion;
            m_HwRevision = HwRevision;
            m_OutDbType = OutDbType;
            m_OutputType = OutputType;
            m_InDbType = InDbType;
            m_DecryptionType = DecryptionType;
            m_RfType = RfType;
        }
    }
}
