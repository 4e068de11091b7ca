namespace MXFramework
{
    /// <summary>
    /// An helper class for MXASIPacketLengthType.
    /// </summary>
    public class MXASIPacketLengthTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXASIPacketLengthType enum to an int.
        /// </summary>
        /// <param name="PacketLength">The member to be translated.</param>
        /// <returns>The int that represent the type of the packet length.</returns>
        public static int MXASIPacketLengthTypeToInt(MXASIPacketLengthType PacketLength)
        {
            // The code is not the packet length in bytes: 1 means 188 and 2 means 204, and
            // anything else, 0 included, is Unknown.
            switch (PacketLength)
            {                
                case MXASIPacketLengthType.ASIPacketLength188 :
                    return 1;
                case MXASIPacketLengthType.ASIPacketLength204 :
                    return 2;
                default :
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent a PacketLengths value to a ASIPacketLength value.
        /// </summary>
        /// <param name="PacketLength">The number of the packetLength value to translate.</param>
        /// <returns>The member of MXFrameWork.MXASIPacketLengthType that correspond to the value num.</returns>
        public static MXASIPacketLengthType IntToMXASIPacketLengthType(uint PacketLength)
        {
            switch (PacketLength)
            {                
                case 1 :
                    return MXASIPacketLengthType.ASIPacketLength188;
                case 2 :
                    return MXASIPacketLengthType.ASIPacketLength204;
                default :
                    return MXASIPacketLengthType.Unknown;
            }
        }
    }
}
