/*
 * Declares an empty class whose constructor does nothing.
 */
using MXFramework;

namespace MXMessageClasses
{
	public class LCDCharChangeMXMessage
	{
		public LCDCharChangeMXMessage()
		{
			
		}


	}
}
