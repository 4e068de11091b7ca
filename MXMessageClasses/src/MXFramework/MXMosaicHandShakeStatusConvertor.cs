namespace MXFramework
{
    /// <summary>
    /// Converts MXMosaicHandShakeStatus to and from the integers 0 to 2. -1 marks a value the
    /// forward method cannot map.
    /// </summary>
    public class MXMosaicHandShakeStatusConvertor
    {
        public static int MXMosaicHandShakeStatusToInt(MXMosaicHandShakeStatus HandShakeStatus)
        {
            switch (HandShakeStatus)
            {
                case MXMosaicHandShakeStatus.Off:
                    return 0;
                case MXMosaicHandShakeStatus.OK:
                    return 1;
                case MXMosaicHandShakeStatus.Wait:
                    return 2;
                // Unknown and any unlisted member come out as -1.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only 0, 1 and 2 map to real statuses. For example, -1 from the method above or 7 both
        /// give Unknown.
        /// </summary>
        public static MXMosaicHandShakeStatus IntToMXMosaicHandShakeStatus(int HandShakeStatus)
        {
            switch (HandShakeStatus)
            {
                case 0:
                    return MXMosaicHandShakeStatus.Off;
                case 1:
                    return MXMosaicHandShakeStatus.OK;
                case 2:
                    return MXMosaicHandShakeStatus.Wait;
                default:
                    return MXMosaicHandShakeStatus.Unknown;
            }
        }
    }
}
