/*
 * Requests the properties of one video stream on one decoder and parses the reply into DataPack.
 * The four-byte request carries the decoder id and video id in its first two bytes. The reply must
 * echo Video mode, the decoder id and the video id; any mismatch or exception sets the error flag.
 * Fields are read in a fixed wire order, so adding or reordering a field means changing this
 * sequence to match the reply.
 */
using System.Text;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
  public class VideoMX1_2_RequestMessage : MXMessageBase, IMXMessage, IMXMessageBase
  {
    #region Members.

    public MX1_2_VideoDataPack DataPack = new MX1_2_VideoDataPack();

    #endregion

    #region Construction/Destruction.

    public VideoMX1_2_RequestMessage()
    {
    }

    #endregion

    #region Operator methods.

    public byte[] SaveToMXMessageString()
    {
      byte[] data = new byte[4];
      data[0] = DataPack.DecoderId;
      data[1] = DataPack.VideoId;

      return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Video, 
                               data, MXType.MX1_2);
    }

    public void LoadFromMXMessageResponseString(byte[] Str)
    {
      try
      {
        MXType MXTp;
        MXMessageType MsgTy;
        MXMessageActualMode MsgActualMode;
        byte[] MsgData;

        DecodeMXMessage(Str, out MsgTy, out MsgActualMode, out MsgData, out MXTp);
        // There is no busy check here, and the echo checks only set the error flag; parsing goes
        // on and DataPack is still filled from the reply.
        if (MsgActualMode != MXMessageActualMode.Video) m_ErrorOccured = true;
        if (SnapBytesFromByteArray(ref MsgData, 1)[0] != DataPack.DecoderId) m_ErrorOccured = true;
        if (SnapBytesFromByteArray(ref MsgData, 1)[0] != DataPack.VideoId) m_ErrorOccured = true;

        // Layout after the two ids: PID 2 bytes, height 4, width 4, aspect 1, frame rate 4, MPEG
        // standard 1, profile 1, level 1, format 1, chroma 1, then 2 trailing bytes read and
        // dropped, 22 bytes in all.
        DataPack.PreferedPid = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
        DataPack.Height = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
        DataPack.Width = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));

        DataPack.AspectRatio = (MX1_2_AspectRatio)SnapBytesFromByteArray(ref MsgData, 1)[0];
        DataPack.FrameRate = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
        DataPack.MPEGStandard = (MX1_2_MpegStandard)SnapBytesFromByteArray(ref MsgData, 1)[0];
        DataPack.Profile = (MX1_2_VideoProfile)SnapBytesFromByteArray(ref MsgData, 1)[0];
        DataPack.Level = (MX1_2_VideoLevel)SnapBytesFromByteArray(ref MsgData, 1)[0];
        DataPack.VideoFormat = (MX1_2_VideoFormat)SnapBytesFromByteArray(ref MsgData, 1)[0];
        DataPack.ChromaFormat = (MX1_2_ChromaFormat)SnapBytesFromByteArray(ref MsgData, 1)[0];

        SnapBytesFromByteArray(ref MsgData, 2);
      }
      catch
      {
        m_ErrorOccured = true;
      }
    }

    public string GetLoadText()
    {
      // Both ids are shown one-based, so DecoderId 0 and VideoId 1 read as Decoder #1 Video #2.
      return "Getting Decoder #" + (DataPack.DecoderId + 1).ToString() + " Video #" + (DataPack.VideoId + 1).ToString() + " Information...";
    }
    #endregion
  }
}
