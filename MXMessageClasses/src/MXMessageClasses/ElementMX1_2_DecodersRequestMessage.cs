namespace MXMessageClasses
{
	/// <summary>
	/// Asks an MX1_2 unit for its decoder information, as DecoderMX1_2_RequestMessage does, before
	/// the elements of a decoder's services are read.
	/// </summary>
	public class ElementMX1_2_DecodersRequestMessage : DecoderMX1_2_RequestMessage
	{
	}
}
