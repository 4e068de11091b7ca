/*
 * Requests the elementary streams of one service on one decoder and parses the reply into
 * MXElement objects. SaveToMXMessageString sends the decoder number, the service id bytes and a
 * trailing zero byte. LoadFromMXMessageResponseString checks that the reply echoes the same
 * decoder and service and reads a one-byte element count. It then calls FillMXElement once per
 * element; each call reads a fixed 12-byte record, and the result is appended to
 * DataPack.Elements.
 */
using System;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;


namespace MXMessageClasses
{
    public class ElementMX1_2_RequestMessage : MXMessageBase, IMXMessage, IMXMessageBase
    {
        #region Members.

        public MXElementDataPack DataPack = new MXElementDataPack();

        #endregion

        #region Construction/Destruction.

        public ElementMX1_2_RequestMessage()
        {
        }

        #endregion

        /// <summary>
        /// Reads one element record in wire order: PID (2 bytes), bit rate (2), stream type (1),
        /// language (4), encrypted (1), additional info (1) and one skipped byte, 12 in all.
        /// MsgData is passed by ref, so the caller's next call continues from where this record
        /// ends.
        /// </summary>
        void FillMXElement(out MXElement Element, ref byte[] MsgData)
        {
            uint CurrPID;
            uint CurrBitRate;
            uint CurrStreamType;
            string CurrLanguage;
            bool CurrEncrypted;
            MX1_2_PrvDataAdditionalInfo CurrAddInfo;

            // Fill PID.
            CurrPID = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
            // Fill Bit Rate.
            CurrBitRate = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
            // Stream Type fill as MXDataType.
            CurrStreamType = SnapBytesFromByteArray(ref MsgData, 1)[0];
            // Language.
            CurrLanguage = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 4));
            // Encrypted.
            CurrEncrypted = MX1_2_IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);

            // Fill additional info.
            CurrAddInfo = (MX1_2_PrvDataAdditionalInfo)SnapBytesFromByteArray(ref MsgData, 1)[0];

            // This discarded byte completes the 12-byte record; without it every following element
            // would be read one byte off.
            SnapBytesFromByteArray(ref MsgData, 1);

            // Fill new element.
            Element = new MXElement(CurrPID, CurrBitRate, CurrStreamType, CurrLanguage, CurrEncrypted, CurrAddInfo);
        }

        #region Operator methods.

        public byte[] SaveToMXMessageString()
        {
            byte[] data = new byte[1];
            data[0] = (byte)DataPack.DecoderNumber;

            // The payload is the decoder byte, then UIntToByteArray of the service id, then one
            // zero byte, joined in that order by ConnectByteArrays.
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.ServicesInfoList,
                                     ConnectByteArrays(new byte[][]{ data,
                                                                 UIntToByteArray((uint)DataPack.ServiceID),
                                                                 new byte[1]
                                                                }),
                                    MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MXTp;
                MXMessageType MsgTy;
                MXMessageActualMode MsgActualMode;
                byte[] MsgData;

                DecodeMXMessage(Str, out MsgTy, out MsgActualMode, out MsgData, out MXTp);
                // A busy reply ends parsing quietly: no error flag is set and no elements are
                // read.
                if (m_Busy == true)
                    return;

                // First is decoder.
                byte tmpDecoder;
                tmpDecoder = SnapBytesFromByteArray(ref MsgData, 1)[0];
                // A mismatched decoder or service only sets the error flag; parsing continues and
                // the elements are still added.
                if (tmpDecoder != DataPack.DecoderNumber)
                    m_ErrorOccured = true;

                // The service id comes back in two bytes and is compared as an int with
                // DataPack.ServiceID.
                if (DataPack.ServiceID != (int)ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2)))
                    m_ErrorOccured = true;

                // The count is one byte, so a reply lists at most 255 elements. If a read throws
                // partway through, the catch below sets the error flag and the elements added so
                // far stay in the collection.
                uint Num = (uint)SnapBytesFromByteArray(ref MsgData, 1)[0];
                MXElement tmpElement;
                for (int i = 0; i < Num; ++i)
                {
                    FillMXElement(out tmpElement, ref MsgData);
                    DataPack.Elements.AddElement(tmpElement);
                }
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting Service's Elements...";
        }
        #endregion
    }
}
