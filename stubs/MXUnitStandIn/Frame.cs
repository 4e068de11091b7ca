// Part of the stand-in for MX units: frames and bodies through the project's own MXMessageBase.
using System;
using System.Reflection;
using MXFramework;
using MXMessageClassesBase;

namespace MXUnitStandIn
{
    /// <summary>
    /// Builds and reads frames and number fields as the project's messages do.
    /// </summary>
    public class Frame : MXMessageBase
    {
        private static readonly Frame Helper = new Frame();

        public static byte[] Make(MXMessageType Type, MXMessageActualMode Mode, byte[] Body, MXTypeAndVersion Unit)
        {
            return Helper.GenerateMXMessage(Type, Mode, Body, Unit);
        }

        public static byte[] Body(byte[] Datagram, out MXMessageType Type, out MXMessageActualMode Mode, out MXType Unit)
        {
            byte[] Body;
            new Frame().DecodeMXMessage(Datagram, out Type, out Mode, out Body, out Unit);
            return Body;
        }

        /// <summary>
        /// The body that a project message writes.
        /// </summary>
        public static byte[] BodyOf(IMXMessage Message)
        {
            MXMessageType Type;
            MXMessageActualMode Mode;
            MXType Unit;
            return Body(Message.SaveToMXMessageString(), out Type, out Mode, out Unit);
        }

        /// <summary>
        /// Has a project request read Body as the unit's answer; false when it finds an error.
        /// </summary>
        public static bool Read(IMXMessage Request, MXMessageActualMode Mode, byte[] Body, MXTypeAndVersion Unit)
        {
            Request.LoadFromMXMessageResponseString(Make(MXMessageType.Response, Mode, Body, Unit));
            return !Request.ErrorOccured;
        }

        public static object DataPackOf(IMXMessage Message)
        {
            return Message.GetType().GetField("DataPack").GetValue(Message);
        }

        public static void SetDataPack(IMXMessage Message, object DataPack)
        {
            Message.GetType().GetField("DataPack").SetValue(Message, DataPack);
        }

        public static byte[] U16(uint Value) { return Helper.UIntToByteArray(Value); }
        public static byte[] U32(ulong Value) { return Helper.ULongToByteArray(Value); }
        public static uint ToU16(byte[] Arr, int At) { return Helper.ByteArrayToUInt(new byte[] { Arr[At], Arr[At + 1] }); }
        public static ulong ToU32(byte[] Arr, int At) { return Helper.ByteArrayToULong(new byte[] { Arr[At], Arr[At + 1], Arr[At + 2], Arr[At + 3] }); }
        public static byte Bool(bool Value) { return (byte)Helper.MX1_2_BoolToInt(Value); }
        public static byte[] Text(string Value, int Width) { return StringToByteArray(Helper.StringPadder(Value, Width)); }
        public static string Digits(ulong Value, int Width) { return Helper.ToNumDigs((uint)Value, Width); }
        public static string Hex(ulong Value, int Width) { return ByteArrayToString(Helper.DecToCharHex((int)Value, Width)); }

        public static byte[] Join(params byte[][] Parts)
        {
            return Helper.ConnectByteArrays(Parts);
        }
    }
}
