/*
 * Holds shared integer limits and marker values for the units. The plain counts and the _NEW
 * counts are two separate sets of limits. In both flag pairs the "present" value is 0x55 and the
 * "absent" value is 0x00.
 */
namespace MXFramework
{
	public class MXConsts
	{
		public const int HW_MAX_NUMBER_OF_CHANNELS = 8;
		public const int HW_MAX_NUMBER_OF_AUD_CHANNEL = 2;
		public const int HW_NUMBER_OF_CAM_SLOTS = 2;
		public const int HW_NUMBER_OF_SERIAL_PORTS = 2;
        /// <summary>
        /// Each _NEW limit is at least as large as its older counterpart, for example 16 channels
        /// against 8.
        /// </summary>
        public const int HW_MAX_NUMBER_OF_CHANNELS_NEW = 16;
        public const int HW_MAX_NUMBER_OF_AUD_CHANNEL_NEW = 4;
        public const int HW_NUMBER_OF_CAM_SLOTS_NEW = 8;
        public const int HW_NUMBER_OF_SMARTCARDS_NEW = 8;
        public const int HW_NUMBER_OF_SERIAL_PORTS_NEW = 8;
		
		public const int HW_NOT_PRESENT = 0x00;
		public const int HW_ASSEMBLED = 0x55;
		
		public const int MCD_ENABLED = 0x55;
		public const int MCD_DISABLED = 0x00;

		public const int MAX_ALARMS_NUMBER = 40;
		
		public const int MX1_2_MAX_MCD_SERV_PER_SLOT = 12;
		public const int MX1_2_MAX_MCD_ES_PER_SRV = 10;
		
        public const int IPOUT_ADVANCED=0x65;

        
		public MXConsts()
		{
		}
	}
}
