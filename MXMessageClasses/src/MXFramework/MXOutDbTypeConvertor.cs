using System;

namespace MXFramework
{
    /// <summary>
    /// A Helper class that management device type numbers.
    /// </summary>
    public class MXOutDbTypeConvertor
    {
        /// <summary>
        /// Translate an integer where it's written a device type to a member of the enum MXFrameWork.MXOutDbType.
        /// </summary>
        /// <param name="num"> the integer to translate.</param>
        /// <returns> the member of the enum that corresponding to the OutDbType value of the param num.</returns>
        public static MXOutDbType IntToMXOutDbType(int num)
        {
            // Output board codes run from 70 to 76; anything else gives Unknown.
            switch (num)
            {            
                case 70:
                    return MXOutDbType.SingleAnalogVidAudOutDb;
                case 71:
                    return MXOutDbType.Analog4ChDualVidAudOutDb;
                case 72:
                    return MXOutDbType.SingleSDIOutDb;
                case 73:
                    return MXOutDbType.FiveCh4AnalogVidAud1QuadDbOut;
                case 74:
                    return MXOutDbType.DualSDIDbOut;
                case 75:
                    return MXOutDbType.DualSDIDb5Ch;
                case 76:
                    return MXOutDbType.Analog4ChVidAudDbOuti2cSelectAsAt5Ch;
                default:
                    return MXOutDbType.Unknown;
            }
        }

        /// <summary>
        /// Translate an Output device to a string that show what t's doing.
        /// </summary>
        /// <param name="Db"> the output device to translate.</param>
        /// <returns> a string that describe the different possibilities of this device.</returns>
        public static string MXOutDbTypeToString(MXOutDbType Db)
        {
            switch (Db)
            {
                case MXOutDbType.SingleAnalogVidAudOutDb :
                    return "Single Analog Video - Audio Output DB";
                case MXOutDbType.Analog4ChDualVidAudOutDb :
                    return "Analog 4ch Dual Vid-Aud Output DB";
                case MXOutDbType.SingleSDIOutDb :
                    return "Single SDI DB";
                case MXOutDbType.FiveCh4AnalogVidAud1QuadDbOut:
                    return "5 Channels DB : 4 Analog Video - Audio output + Quad DB";
                case MXOutDbType.DualSDIDbOut :
                    return "Dual SDI DB";
                case MXOutDbType.DualSDIDb5Ch :
                    return "Dual SDI DB + 5 Channels";
                case MXOutDbType.Analog4ChVidAudDbOuti2cSelectAsAt5Ch :
                    return "Analog 4 Channel Vid-Aud Output DB i2c Select As At 5ch";
                default :
                    return "Unknown DB Output Type";
            }
        }

        /// <summary>
        /// Indicate it the Member has a Quad device
        /// </summary>
        /// <param name="Db"> The member to check</param>
        /// <returns> it indicate if the param "Db" has a quad device </returns>
        public static bool HasQuad(MXOutDbType Db)
        {
            // Only the two five-channel boards report a quad, matching the "Quad" or "5 Channels"
            // in their labels; every other member, Unknown included, gives false.
            if (Db == MXOutDbType.DualSDIDb5Ch || Db == MXOutDbType.FiveCh4AnalogVidAud1QuadDbOut)
                return true;
            else return false;
                    
        }

        /// <summary>
        /// Indicate it the Member has a PassThrough
        /// </summary>
        /// <param name="Db"> The member to check</param>
        /// <returns> it indicate if the param "Db" has a PassThrough output</returns>
        public static bool HasPassThrough(MXOutDbType Db)
        {
            // Only the two dual SDI boards report a pass-through; Unknown and all analog boards
            // give false.
            if (Db == MXOutDbType.DualSDIDb5Ch || Db == MXOutDbType.DualSDIDbOut)
                return true;
            else return false;

        }
    }
}
