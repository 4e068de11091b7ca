using System;

namespace MXFramework
{
    /// <summary>
    /// An Helper class that let you convert easily Es Types.
    /// </summary>
    public class MXDataTypeConvertor
    {
       /// <summary>
       /// Translate an uint that came out of a Mx Message where there is an es type
       /// to a member of the enum MXDataType
       /// </summary>
       /// <param name="num"> The uint of the Es type </param>
       /// <returns> the es corresponding to the type </returns>
        public static MXDataType IntToMXDataType(uint num)
        {
           // Codes outside the listed cases all fall to PrivateData rather than to an error value,
           // so an unrecognised stream type can never be told apart from real private data after
           // this call.
           switch (num)
           {
                case 0 :
                    return MXDataType.Reserved;
                case 1 :
                    return MXDataType.Mpeg1Video;
                case 2 :
                    return MXDataType.Mpeg2Video;
                case 3 :
                    return MXDataType.Mpeg1Audio;
                case 4 :
                    return MXDataType.Mpeg2Audio;
                case 5 :
                    return MXDataType.PrivateSections;
                case 6 :
                    return MXDataType.Teletext;
                // Codes are not checked in numeric order; 15 sits after 18 and 128 after 160,
                // which has no effect on the result because each case label is unique.
                case 16:
                    return MXDataType.Mpeg4Video;
                case 17:
                    return MXDataType.Mpeg4Audio;
                case 18:
                    return MXDataType.Mpeg4Generic;
               case 15:
                    return MXDataType.AudioADTS;
               case 27:
                    return MXDataType.H264Video;

               case 130:
                    return MXDataType.DvdSpuSubtitles;
               case 131:
                    return MXDataType.LPCMAudio;
               case 132:
                    return MXDataType.SDDSAudio;
               case 133:
                    return MXDataType.DTSAudio;
               case 145:
                    return MXDataType.A52VlsAudio;
               case 146:
                    return MXDataType.DvdSpuVlsSubtitles;
               case 148:
                    return MXDataType.SDDSAudio1;
               case 160:
                    return MXDataType.MSCodecVlcVideo;

               case 128:
                    return MXDataType.Mpeg2MotoVideo;
               case 129:
               // Both 129 and 81 give AC3DolbyAudio, so the mapping is many to one and
               // MXDataTypeToInt always sends AC3DolbyAudio back as 129, never 81.
               case 81:
                    return MXDataType.AC3DolbyAudio;
               default:
                   return MXDataType.PrivateData;


           }
           
        }

        /// <summary>
        /// Translate an Es type represented by a member of the enum MXDataType to a string.
        /// </summary>
        /// <param name="Data"> the number</param>
        /// <returns> a string representing that type </returns>
        public static string MXDataTypeToString(MXDataType Data)
        {
            // PESPrivate has a label here but no code in either number conversion, so it only
            // reaches this method when set directly.
            switch (Data)
            {
                case MXDataType.Teletext:
                    return "Teletext";
                case MXDataType.Reserved:
                    return "Reserved";
                case MXDataType.Mpeg1Video:
                    return "ISO/IEC 11172 MPEG1 Video";
                case MXDataType.Mpeg2Video:
                    return "ISO/IEC 13818-2 or ISO/IEC 11172-2 MPEG2 Video";
                case MXDataType.Mpeg1Audio:
                    return "ISO/IEC 11172 MPEG1 Audio";
                case MXDataType.Mpeg2Audio:
                    return "ISO/IEC 13818-3 MPEG Audio";
                case MXDataType.AC3DolbyAudio:
                    return "AC3 Audio";
                case MXDataType.PrivateSections:
                    return "Private Sections";
                case MXDataType.PrivateData:
                    return "Private User Data";
                case MXDataType.Mpeg2MotoVideo:
                    return "MPEG2 MOTO Video";
                case MXDataType.Mpeg4Video:
                    return "MPEG4 Video";
                case MXDataType.Mpeg4Audio:
                    return "MPEG4 Audio";
                case MXDataType.Mpeg4Generic:
                    return "MPEG4 Generic";
                case MXDataType.AudioADTS:
                    return "ISO/IEC 13818-7 Audio with ADTS transport syntax";
                case MXDataType.H264Video:
                    return "H.264 Video";
                case MXDataType.DvdSpuSubtitles:
                    return "DVD SPU (Subtitles)";
                case MXDataType.LPCMAudio:
                    return "LPCM Audio";
                case MXDataType.SDDSAudio:
                    return "SDDS Audio";
                case MXDataType.DTSAudio:
                    return "DTS Audio";
                case MXDataType.A52VlsAudio:
                    return "A52 vls Audio";
                case MXDataType.DvdSpuVlsSubtitles:
                    return "DVD SPU vls (Subtitles)";
                // SDDSAudio1 shares its label with SDDSAudio, so the text alone cannot tell codes
                // 132 and 148 apart.
                case MXDataType.SDDSAudio1:
                    return "SDDS Audio";
                case MXDataType.MSCodecVlcVideo:
                    return "MS Codec vlc Video";
                case MXDataType.PESPrivate:
                    return "PES Private";


                default:
                    return "Error, Unknown Data Type";
            }
        }

        /// <summary>
        /// Translate an Es type represented by a member of the enum MXDataType to an int. Result int can be used in a mx frame.
        /// </summary>
        /// <param name="Data"> The member of the enum </param>
        /// <returns>The int representing that type.</returns>
        public static int MXDataTypeToInt(MXDataType Data)
        {
            // PrivateData and PESPrivate have no case here and both
            // return 0, the same as Reserved.
            switch (Data)
            {
                case MXDataType.Reserved:
                    return 0;
                case MXDataType.Mpeg1Video:
                    return 1;
                case MXDataType.Mpeg2Video:
                    return 2;
                case MXDataType.Mpeg1Audio:
                    return 3;
                case MXDataType.Mpeg2Audio:
                    return 4;
                case MXDataType.PrivateSections:
                    return 5;
                case MXDataType.Teletext:
                    return 6;
                case MXDataType.Mpeg4Video:
                    return 16;
                case MXDataType.Mpeg4Audio:
                    return 17;
                case MXDataType.Mpeg4Generic:
                    return 18;
                case MXDataType.AudioADTS:
                    return 15;
                case MXDataType.H264Video:
                    return 27;
                case MXDataType.Mpeg2MotoVideo:
                    return 128;
                case MXDataType.AC3DolbyAudio:
                    return 129;

                case MXDataType.DvdSpuSubtitles:
                    return 130;
                case MXDataType.LPCMAudio:
                    return 131;
                case MXDataType.SDDSAudio:
                    return 132;
                case MXDataType.DTSAudio:
                    return 133;
                case MXDataType.A52VlsAudio:
                    return 145;
                case MXDataType.DvdSpuVlsSubtitles:
                    return 146;
                case MXDataType.SDDSAudio1:
                    return 148;
                case MXDataType.MSCodecVlcVideo:
                    return 160;


                default:
                    return 0;
            }
        }

    }
}
