namespace MXMessageClasses
{
    /// <summary>
    /// Receiver status holder of an MX4_16 unit: lock flags and the measurements as text.
    /// </summary>
    public class MXReceiverStatus
    {
        public bool RXSignal;
        public bool CarLock;
        public bool Fsync;
        public bool Fel;
        public bool NODvb;
        public bool UnCorr;
        public string BerDepth;
        public string Gain;
        public string AFC;
        public string BER;
        public string AGCLevel;
        public string S2NMeanSqrErr;
    }
}
