/*
 * Holds a CAM's ready flag and a message with its length.
 */
namespace MXMessageClasses
{
    public class MXCamStatus
    {
        public bool IsReady;
        public int MsgLen;
        public string Msg;
    }
}
