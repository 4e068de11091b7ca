namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// One PID remap of a MUX service: old and new PID, the outputs it goes to and its info bits.
    /// </summary>
    public class MUXPidsListEntry
    {
        public ushort OldPID;
        public ushort NewPID;
        public byte Outputs;
        public byte Info;
        public byte[] reserved = new byte[2];
    }
}
