/*
 * Plain holder for a unit's IP settings: address, subnet mask, gateway, physical mode and network
 * id.
 */
using System.Net;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
	public class MX1_2_IPConfigDataPack
    {
        #region Members.

        public IPAddress		UnitIPAddress;			// IP Address.
        public IPAddress		SubnetMask;				// Net Mask.
        public IPAddress        Gateway;				// Gateway.
        public MX1_2_IPPhyMode	PhyMode;				// PhyMode.
        public byte             netId;

        #endregion

        #region Construction/Destruction.

        public MX1_2_IPConfigDataPack()
        {
            UnitIPAddress = new IPAddress(0);
            SubnetMask = new IPAddress(0);
            Gateway = new IPAddress(0);
            netId = 0;
        }

        #endregion
    }
}
