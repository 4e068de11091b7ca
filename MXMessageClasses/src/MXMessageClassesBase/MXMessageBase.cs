using System;
using System.Net;
using MXFramework;

namespace MXMessageClassesBase
{
	/// <summary>
	/// Character codes that the message bodies use as separators.
	/// </summary>
	public enum MXMessageCharCode
	{
		Space = 0x20
	}

	/// <summary>
	/// Base of every request and command: builds and parses the frame around a body and holds the
	/// byte, number and string conversions that the bodies use.
	/// A frame is 'M' 'X', the message type, the actual mode, the unit type and version
	/// (MXTypeAndVersion), three zero bytes, the body length (4 bytes, little-endian), the body, and
	/// a checksum (4 bytes, little-endian: the sum of all bytes before it), 16 bytes around the body.
	/// </summary>
	public class MXMessageBase
	{
		private const int KHeaderLength = 12;
		private const int KChecksumLength = 4;

		protected bool m_ErrorOccured = false;
		protected bool m_Busy = false;

		public MXMessageBase()
		{
		}

		public bool ErrorOccured
		{
			get { return m_ErrorOccured; }
		}

		public bool UnitBusy
		{
			get { return m_Busy; }
		}

		public virtual int WaitLoadTimeInMilli
		{
			get { return 0; }
		}

		#region Frame

		protected byte[] GenerateMXMessage(MXMessageType Type, MXMessageActualMode Mode, byte[] Body, MXType UnitType)
		{
			MXTypeAndVersion Version = (UnitType == MXType.MX4_16) ? MXTypeAndVersion.MX4_16 : MXTypeAndVersion.MX1_2_OLD_BOOT;
			return GenerateMXMessage(Type, Mode, Body, Version);
		}

		protected byte[] GenerateMXMessage(MXMessageType Type, MXMessageActualMode Mode, byte[] Body, MXTypeAndVersion UnitType)
		{
			byte[] Frame = new byte[KHeaderLength + Body.Length + KChecksumLength];
			Frame[0] = (byte)'M';
			Frame[1] = (byte)'X';
			Frame[2] = (byte)Type;
			Frame[3] = (byte)Mode;
			Frame[4] = (byte)UnitType;
			ByteArrayMemCpy(ULongToByteArray((ulong)Body.Length), Frame, 8);
			ByteArrayMemCpy(Body, Frame, KHeaderLength);
			ByteArrayMemCpy(ULongToByteArray(Checksum(Frame, KHeaderLength + Body.Length)), Frame, KHeaderLength + Body.Length);
			return Frame;
		}

		private static ulong Checksum(byte[] Frame, int Length)
		{
			ulong Sum = 0;
			for (int i = 0; i < Length; i++)
				Sum += Frame[i];
			return Sum & 0xFFFFFFFF;
		}

		/// <summary>
		/// Parses a frame into its parts. The error and busy flags are set anew: a ReplyNOK sets the
		/// error flag and a Busy reply the busy flag. A frame that is not whole throws.
		/// </summary>
		protected void DecodeMXMessage(byte[] Frame, out MXMessageType Type, out MXMessageActualMode Mode, out byte[] Body, out MXTypeAndVersion UnitType)
		{
			m_ErrorOccured = false;
			m_Busy = false;
			if (Frame == null || Frame.Length < KHeaderLength + KChecksumLength || Frame[0] != 'M' || Frame[1] != 'X')
				throw new Exception("The received data isn't an MX message");
			int Length = (int)ByteArrayToULong(new byte[] { Frame[8], Frame[9], Frame[10], Frame[11] });
			if (Length < 0 || Frame.Length != KHeaderLength + Length + KChecksumLength)
				throw new Exception("The received MX message has a wrong length");
			byte[] Sum = new byte[KChecksumLength];
			Array.Copy(Frame, KHeaderLength + Length, Sum, 0, KChecksumLength);
			if (ByteArrayToULong(Sum) != Checksum(Frame, KHeaderLength + Length))
				throw new Exception("The received MX message has a wrong checksum");
			Type = (MXMessageType)Frame[2];
			Mode = (MXMessageActualMode)Frame[3];
			UnitType = (MXTypeAndVersion)Frame[4];
			Body = new byte[Length];
			Array.Copy(Frame, KHeaderLength, Body, 0, Length);
			if (Type == MXMessageType.ReplyNOK)
				m_ErrorOccured = true;
			if (Type == MXMessageType.Busy)
				m_Busy = true;
		}

		protected void DecodeMXMessage(byte[] Frame, out MXMessageType Type, out MXMessageActualMode Mode, out byte[] Body, out MXType UnitType)
		{
			MXTypeAndVersion Version;
			DecodeMXMessage(Frame, out Type, out Mode, out Body, out Version);
			UnitType = (Version == MXTypeAndVersion.MX4_16) ? MXType.MX4_16 : MXType.MX1_2;
		}

		#endregion

		#region Bytes

		/// <summary>
		/// Removes the first Count bytes from Buf and returns them; throws when Buf is shorter.
		/// </summary>
		protected byte[] SnapBytesFromByteArray(ref byte[] Buf, int Count)
		{
			if (Buf.Length < Count)
				throw new Exception("The message is shorter than expected");
			byte[] Result = new byte[Count];
			byte[] Rest = new byte[Buf.Length - Count];
			Array.Copy(Buf, 0, Result, 0, Count);
			Array.Copy(Buf, Count, Rest, 0, Rest.Length);
			Buf = Rest;
			return Result;
		}

		/// <summary>
		/// Removes the bytes up to Terminator, and the terminator, from Buf and returns them without
		/// it; null when Buf holds no terminator.
		/// </summary>
		protected byte[] SnapBytesFromByteArrayUntilByte(ref byte[] Buf, byte Terminator)
		{
			int Index = Array.IndexOf(Buf, Terminator);
			if (Index < 0)
				return null;
			byte[] Result = SnapBytesFromByteArray(ref Buf, Index);
			SnapBytesFromByteArray(ref Buf, 1);
			return Result;
		}

		protected void ByteArrayMemCpy(byte[] Source, byte[] Destination, int DestinationOffset)
		{
			Array.Copy(Source, 0, Destination, DestinationOffset, Source.Length);
		}

		protected byte[] ConnectByteArrays(byte[][] Arrays)
		{
			int Length = 0;
			foreach (byte[] Arr in Arrays)
				Length += Arr.Length;
			byte[] Result = new byte[Length];
			Length = 0;
			foreach (byte[] Arr in Arrays)
			{
				ByteArrayMemCpy(Arr, Result, Length);
				Length += Arr.Length;
			}
			return Result;
		}

		#endregion

		#region Numbers

		/// <summary>
		/// Two bytes, little-endian.
		/// </summary>
		protected byte[] UIntToByteArray(uint Value)
		{
			return new byte[] { (byte)Value, (byte)(Value >> 8) };
		}

		/// <summary>
		/// Four bytes, little-endian.
		/// </summary>
		protected byte[] ULongToByteArray(ulong Value)
		{
			return new byte[] { (byte)Value, (byte)(Value >> 8), (byte)(Value >> 16), (byte)(Value >> 24) };
		}

		protected uint ByteArrayToUInt(byte[] Arr)
		{
			return (uint)(Arr[0] | (Arr[1] << 8));
		}

		/// <summary>
		/// Two bytes, most significant first, as the MUX layouts carry them.
		/// </summary>
		protected ushort ByteArrayToUInt16(byte[] Arr)
		{
			return (ushort)((Arr[0] << 8) | Arr[1]);
		}

		protected ulong ByteArrayToULong(byte[] Arr)
		{
			return (ulong)Arr[0] | ((ulong)Arr[1] << 8) | ((ulong)Arr[2] << 16) | ((ulong)Arr[3] << 24);
		}

		protected long ByteArrayToLong(byte[] Arr)
		{
			return (int)ByteArrayToULong(Arr);
		}

		/// <summary>
		/// Four bytes, most significant first.
		/// </summary>
		protected byte[] NetworkOrderULongToByteArray(ulong Value)
		{
			return HostToNetworkOrder(ULongToByteArray(Value));
		}

		protected ulong NetworkOrderByteArrayToULong(byte[] Arr)
		{
			return ByteArrayToULong(NetworkToHostOrder(Arr));
		}

		/// <summary>
		/// Reverses the byte order of an address; null gives four zero bytes.
		/// </summary>
		public static byte[] HostToNetworkOrder(byte[] Arr)
		{
			if (Arr == null)
				return new byte[4];
			byte[] Result = (byte[])Arr.Clone();
			Array.Reverse(Result);
			return Result;
		}

		public static byte[] NetworkToHostOrder(byte[] Arr)
		{
			return HostToNetworkOrder(Arr);
		}

		/// <summary>
		/// Swaps the four bytes of an IPv4 address held in a number.
		/// </summary>
		public static long ReverseToNetworkOrder(long Address)
		{
			return (long)(uint)IPAddress.HostToNetworkOrder((int)Address);
		}

		/// <summary>
		/// ASCII decimal digits to a number.
		/// </summary>
		protected uint GetNumberFromDecCharByteArray(byte[] Arr)
		{
			return uint.Parse(ByteArrayToString(Arr).Trim());
		}

		/// <summary>
		/// ASCII hex digits to a number.
		/// </summary>
		protected uint GetNumberFromHexCharByteArray(byte[] Arr)
		{
			return uint.Parse(ByteArrayToString(Arr).Trim(), System.Globalization.NumberStyles.HexNumber);
		}

		protected uint CharByteHexDigitToDecValue(byte Digit)
		{
			return GetNumberFromHexCharByteArray(new byte[] { Digit });
		}

		/// <summary>
		/// A number as Width upper-case ASCII hex digits.
		/// </summary>
		protected byte[] DecToCharHex(int Value, int Width)
		{
			return StringToByteArray(Value.ToString("X" + Width));
		}

		/// <summary>
		/// A number as Width zero-padded decimal digits.
		/// </summary>
		protected string ToNumDigs(uint Value, int Width)
		{
			return Value.ToString().PadLeft(Width, '0');
		}

		#endregion

		#region Booleans

		protected bool IntToBool(int Value)
		{
			return Value != 0;
		}

		protected int BoolToInt(bool Value)
		{
			return Value ? 1 : 0;
		}

		protected string BoolToString(bool Value)
		{
			return BoolToInt(Value).ToString();
		}

		/// <summary>
		/// MX1_2 bodies carry true as 0x55 and false as 0x00, like the presence flags.
		/// </summary>
		protected bool MX1_2_IntToBool(int Value)
		{
			return Value != MXConsts.HW_NOT_PRESENT;
		}

		protected int MX1_2_BoolToInt(bool Value)
		{
			return Value ? MXConsts.HW_ASSEMBLED : MXConsts.HW_NOT_PRESENT;
		}

		#endregion

		#region Strings

		/// <summary>
		/// One char per byte; zero bytes are kept.
		/// </summary>
		public static string ByteArrayToString(byte[] Arr)
		{
			char[] Chars = new char[Arr.Length];
			for (int i = 0; i < Arr.Length; i++)
				Chars[i] = (char)Arr[i];
			return new string(Chars);
		}

		/// <summary>
		/// One byte per char (chars 0 to 255).
		/// </summary>
		public static byte[] StringToByteArray(string Str)
		{
			byte[] Arr = new byte[Str.Length];
			for (int i = 0; i < Str.Length; i++)
				Arr[i] = (byte)Str[i];
			return Arr;
		}

		/// <summary>
		/// A DVB text field: a leading character table byte (below 0x20) is skipped and the text
		/// ends at the first zero byte.
		/// </summary>
		protected string ByteArrayToMultilanguageString(byte[] Arr)
		{
			string Str = ByteArrayToString(Arr);
			if (Str.Length > 0 && Str[0] < 0x20 && Str[0] != 0)
				Str = Str.Substring(1);
			int End = Str.IndexOf('\0');
			return End < 0 ? Str : Str.Substring(0, End);
		}

		protected string DeleteSpacesInTheEnd(string Str)
		{
			return Str.TrimEnd(' ');
		}

		protected string AddSpacesInTheEnd(string Str, int Width)
		{
			return StringPadder(Str, Width, ' ');
		}

		/// <summary>
		/// Cuts or pads a string with zero chars to Width, as a C string field.
		/// </summary>
		protected string StringPadder(string Str, int Width)
		{
			return StringPadder(Str, Width, '\0');
		}

		private string StringPadder(string Str, int Width, char Pad)
		{
			if (Str == null)
				Str = "";
			return Str.Length > Width ? Str.Substring(0, Width) : Str.PadRight(Width, Pad);
		}

		#endregion
	}
}
