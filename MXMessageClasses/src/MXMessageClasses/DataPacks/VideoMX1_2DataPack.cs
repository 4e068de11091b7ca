/*
 * Holds one decoder's video settings together with display settings for channels that carry no
 * video. The constructor fills all 32 NonVideoChannelPresentation slots with new objects, so
 * indexes 0 to 31 are never null after construction. VideoMX1_2_CommandMessage sends only
 * DecoderId, VideoId and PreferedPid from this pack.
 */
using System;
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	public class MX1_2_VideoDataPack
    {
        #region Variables.
        
        public UInt32 PidList;
        public Byte Format;

		public Byte DecoderId;
        public Byte VideoId;
        public UInt32 PreferedPid;
        public Byte VideoEnableControl;
        public MX1_2_VideoFormat VideoFormat;
        public MX1_2_VideoFrame VideoFrame;
        public MX1_2_PicLayer PicLayer;
        public MX1_2_VideoStreamMode VideoStreamMode;
        public MX1_2_TagAction TagAction;
        public UInt32 TagPid;
        public Byte TagOffset;

        #region Broadcast & Music Only Channels
        
        public NonVideoChannelPresentation[] NonVideoChannelPresentation;
        #endregion

        #endregion

        #region Constructor

        public MX1_2_VideoDataPack()
        {
            // The length 32 appears both here and in the loop bound. Changing one without the
            // other leaves null slots or throws IndexOutOfRangeException.
            NonVideoChannelPresentation = new NonVideoChannelPresentation[32];
            for(int i = 0 ; i < 32 ; i++)
                NonVideoChannelPresentation[i] = new NonVideoChannelPresentation();
        }
        #endregion
    }
    #region Broadcast & Music Only Channels

    /// <summary>
    /// Settings for one non-video channel: five booleans, one for each display item, followed by
    /// grouped fields that give each item's font size or scaling and its horizontal and vertical
    /// offsets.
    /// </summary>
    public class NonVideoChannelPresentation
    {
        #region Variables
        public bool Pids;
        public bool Date;
        public bool RdsMusicTagging;
        public bool RdsRadioText;
        public bool RdsLogo;

        //Pids Config.
        public uint PidsPID;
        public byte PidsHorz_Offset;
        public byte PidsVert_Offset;

        //Audio Date Config
        public byte DateFontSize;
        public byte DateHorz_Offset;
        public byte DateVert_Offset;

        //RDS RadioText
        public byte RadioTextFontSize;
        public byte RadioTextHorz_Offset;
        public byte RadioTextVert_Offset;

        //RDS Logo
        public byte LogoScaling;
        public byte LogoHorz_Offset;
        public byte LogoVert_Offset;

        //RDS MusicTag
        public byte MusicTagFontSize;
        public byte MusicTagHorz_Offset;
        public byte MusicTagVert_Offset;

        #endregion
    }
    #endregion 
}
