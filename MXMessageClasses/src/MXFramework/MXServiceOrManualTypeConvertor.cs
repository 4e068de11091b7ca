namespace MXFramework
{
    /// <summary>
    /// An helper class for MXServiceOrManualType.
    /// </summary>
    public class MXServiceOrManualTypeConvertor
    {        
        /// <summary>
        /// Translate a member of the MXFramework.MXServiceOrManualType enum to an int.
        /// </summary>
        /// <param name="ServiceOrManual">The member to be translated.</param>
        /// <returns>The int that represent the Service Or Manual value.</returns>
        public static int MXServiceOrManualToInt(MXServiceOrManualType ServiceOrManual)
        {
            // Service is 0 and Manual is 1, so a zero field in a message means Service.
            switch (ServiceOrManual)
            {                
                case MXServiceOrManualType.Manual :
                    return 1;
                case MXServiceOrManualType.Service :
                    return 0;
                default :
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent a Service Or Manual value to a MXServiceOrManualType value.
        /// </summary>
        /// <param name="ServiceOrManual">The number of the Service Or Manual value to translate.</param>
        /// <returns>The member of MXFrameWork.MXServiceOrManualType that correspond to the value num.</returns>
        public static MXServiceOrManualType IntToMXServiceOrManual(uint ServiceOrManual)
        {
            switch (ServiceOrManual)
            {
                case 0 :
                    return MXServiceOrManualType.Service;
                case 1 :
                    return MXServiceOrManualType.Manual;
                default :
                    return MXServiceOrManualType.Unknown;
            }
        }
    }
}
