/*
 * Converts card type codes between three forms: the integer code, a member of MXCardType, and a
 * display label. IntToMXCardType turns a code into a member and sends every code without a case to
 * MXCardType.Unknown. MXCardTypeToInt goes the other way and sends members without a case to 0,
 * which IntToMXCardType in turn maps to Unknown. MXCardTypeToString only goes from member to
 * label, and several members share a label, so the text cannot be turned back into a single
 * member. All three methods are static, keep no state and can be called in any order.
 */
using System;

namespace MXFramework
{
    /// <summary>
    /// An helper class that menage card number.
    /// </summary>
    public class MXCardTypeConvertor
    {
        /// <summary>
        /// Translate a number that represent a Card type to a MXFramework.MXCardType value.
        /// </summary>
        /// <param name="num">The number of the card to translate.</param>
        /// <returns>The member of MXFrameWork.MXCardType that correspond to the value num.</returns>
        public static MXCardType IntToMXCardType(int num)
        {
            // Codes come in two bands: 1xx for the older boards and 2xx for the _NEW and _MCD
            // boards, with the same last two digits per model, for example 142 and 242 are both
            // FASI IN variants.
            switch (num)
            {
                // In the 11x and 12x codes the tens digit picks MX1 or MX2 and the last digit
                // picks the sampling, 0 for a 4:2:0 member and 1 for a 4:2:2 member, so 111 gives
                // MX1_422 and 120 gives MX2_420.
                case 100:
                    return MXCardType.MFU;
                case 110:
                    return MXCardType.MX1_420;
                case 111:
                    return MXCardType.MX1_422;
                case 120:
                    return MXCardType.MX2_420;
                case 121:
                    return MXCardType.MX2_422;
                // Each code from 200 to 221 is its older code plus 100 and gives the _NEW member
                // of the same model, so 121 + 100 = 221 gives MX2_422_NEW.
                case 200:
                    return MXCardType.MFU_NEW;
                case 210:
                    return MXCardType.MX1_420_NEW;
                case 211:
                    return MXCardType.MX1_422_NEW;
                case 220:
                    return MXCardType.MX2_420_NEW;
                case 221:
                    return MXCardType.MX2_422_NEW;
                // Code 231 is the only MX4 4:2:2 code; there is no matching 131 in the older band.
                case 231:
                    return MXCardType.MX4_422_NEW;
                // In 140 to 151, even codes give Analog members and odd codes give Digital ones,
                // and each even/odd pair shares one interface: 140/141 ASI dual in, 142/143 FASI,
                // 144/145 E3, 146/147 DS3, 148/149 QPSK, 150/151 ASI in-out. So 147 is odd and in
                // the DS3 pair, giving MX4_4DigitalDS3.
                case 140:
                    return MXCardType.MX4_4AnalogAsiDualIn;
                case 141:
                    return MXCardType.MX4_4DigitalAsiDualIn;
                case 142:
                    return MXCardType.MX4_4AnalogFastIn;
                case 143:
                    return MXCardType.MX4_4DigitalFastIn;
                case 144:
                    return MXCardType.MX4_4AnalogE3;
                case 145:
                    return MXCardType.MX4_4DigitalE3;
                case 146:
                    return MXCardType.MX4_4AnalogDS3;
                case 147:
                    return MXCardType.MX4_4DigitalDS3;
                case 148:
                    return MXCardType.MX4_4AnalogQPSK;
                case 149:
                    return MXCardType.MX4_4DigitalQPSK;
                case 150:
                    return MXCardType.MX4_4AnalogAsiInOut;
                case 151:
                    return MXCardType.MX4_4DigitalAsiInOut;
                // Codes 160 to 170 form a run of eleven, one member each, and unlike the MX4 codes
                // they have no 2xx counterpart here, so 260 or 270 falls through to Unknown.
                case 160:
                    return MXCardType.MX1_2_8IP;
                case 161:
                    return MXCardType.MX1_2_8ASI;
                case 162:
                    return MXCardType.MX1_2_8QAM;
                case 163:
                    return MXCardType.MX1_2_8QPSK;
                case 164:
                    return MXCardType.MX1_2_8QPSK_4B_CAM;
                case 165:
                    return MXCardType.MX1_2_8TS_Genlock;
                case 166:
                    return MXCardType.MX1_2_8DVB_BB_ASI;
                case 167:
                    return MXCardType.MX1_2_8TS;
                case 168:
                    return MXCardType.MX1_2_8_ATSC;
                // Codes 166 and 169 both give BB ASI members, MX1_2_8DVB_BB_ASI and
                // MX1_2_8_BB_ASI; they are separate members with separate codes and labels, so one
                // does not stand in for the other in a round trip.
                case 169:
                    return MXCardType.MX1_2_8_BB_ASI;
                case 170:
                    return MXCardType.MX1_2_8TS_IP;
                // Codes 240 to 251 are the codes 140 to 151 plus 100, keep the same even Analog /
                // odd Digital pairing, and give the _MCD members, so 247 = 147 + 100 gives
                // MX4_4DigitalDS3_MCD.
                case 240:
                    return MXCardType.MX4_4AnalogAsiDualIn_MCD;
                case 241:
                    return MXCardType.MX4_4DigitalAsiDualIn_MCD;
                case 242:
                    return MXCardType.MX4_4AnalogFastIn_MCD;
                case 243:
                    return MXCardType.MX4_4DigitalFastIn_MCD;
                case 244:
                    return MXCardType.MX4_4AnalogE3_MCD;
                case 245:
                    return MXCardType.MX4_4DigitalE3_MCD;
                case 246:
                    return MXCardType.MX4_4AnalogDS3_MCD;
                case 247:
                    return MXCardType.MX4_4DigitalDS3_MCD;
                case 248:
                    return MXCardType.MX4_4AnalogQPSK_MCD;
                case 249:
                    return MXCardType.MX4_4DigitalQPSK_MCD;
                case 250:
                    return MXCardType.MX4_4AnalogAsiInOut_MCD;
                case 251:
                    return MXCardType.MX4_4DigitalAsiInOut_MCD;
                // Any other int, including 0, negatives and gaps such as 101, 131, 171 or 252,
                // returns Unknown instead of throwing, so a bad code only shows up to the caller
                // as Unknown.
                default:
                    return MXCardType.Unknown;
            }
        }

        /// <summary>
        /// Translate a number that represent a Card type to a String.
        /// </summary>
        /// <param name="Card">The value of the Card type. It's a member of the enum MXFraework.MXCardType.</param>
        /// <returns>The string that represent the Card type.</returns>
        public static string MXCardTypeToString(MXCardType Card)
        {
            // Each _NEW member shares its label with the older member of the same model, so the
            // text cannot show which code was read, while the _MCD members add "With MCD" and stay
            // distinct.
            switch (Card)
            {
                case MXCardType.MFU:
                    return "MFU";
                case MXCardType.MX1_420:
                    return "MX1 4:2:0";
                case MXCardType.MX1_422:
                    return "MX1 4:2:2";
                case MXCardType.MX2_420:
                    return "MX2 4:2:0";
                case MXCardType.MX2_422:
                    return "MX2 4:2:2";
                case MXCardType.MFU_NEW:
                    return "MFU";
                case MXCardType.MX1_420_NEW:
                    return "MX1 4:2:0";
                case MXCardType.MX1_422_NEW:
                    return "MX1 4:2:2";
                case MXCardType.MX2_420_NEW:
                    return "MX2 4:2:0";
                case MXCardType.MX2_422_NEW:
                    return "MX2 4:2:2";
                // MX4_422_NEW is the only MX4 member whose label, "MX4 4:2:2", has no channel
                // count or interface, so it does not start with the "MX4 - 4" text used by the
                // labels further down.
                case MXCardType.MX4_422_NEW:
                    return "MX4 4:2:2";

                case MXCardType.MX1_2_8IP:
                    return "MX1/2 8 IP";
                case MXCardType.MX1_2_8ASI:
                    return "MX1/2 8 ASI";
                case MXCardType.MX1_2_8QAM:
                    return "MX1/2 8 QAM";
                case MXCardType.MX1_2_8QPSK:
                    return "MX1/2 8 QPSK";
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                    return "MX1/2 8 QPSK 4B CAM";
                case MXCardType.MX1_2_8TS_Genlock:
                    return "MX1/2 8 TS Genlock";
                case MXCardType.MX1_2_8DVB_BB_ASI:
                    return "MX1/2 8 DVB BB ASI";
                case MXCardType.MX1_2_8TS:
                    return "MX1/2 8 TS";
                case MXCardType.MX1_2_8_ATSC:
                    return "MX1/2 8 ATSC";
                // This is the only member of the MX1/2 8 group whose label does not start with
                // "MX1/2 8", so matching labels on that prefix will not find MX1_2_8_BB_ASI.
                case MXCardType.MX1_2_8_BB_ASI:
                    return "MX Xtream";
                case MXCardType.MX1_2_8TS_IP:
                    return "MX1/2 8 TS IP";

                // Each of the twelve labels without MCD is a prefix of the matching _MCD label,
                // for example "MX4 - 4 Analog Channels + E3" and "MX4 - 4 Analog Channels + E3
                // With MCD", so a StartsWith test on the shorter text matches both members.
                case MXCardType.MX4_4AnalogAsiDualIn:
                    return "MX4 - 4 Analog Channels + ASI DUAL IN";
                case MXCardType.MX4_4DigitalAsiDualIn:
                    return "MX4 - 4 Digital Channels + ASI DUAL IN";
                case MXCardType.MX4_4AnalogFastIn:
                    return "MX4 - 4 Analog Channels + FASI IN";
                case MXCardType.MX4_4DigitalFastIn:
                    return "MX4 - 4 Digital Channels + FASI IN";
                case MXCardType.MX4_4AnalogE3:
                    return "MX4 - 4 Analog Channels + E3";
                case MXCardType.MX4_4DigitalE3:
                    return "MX4 - 4 Digital Channels + E3";
                case MXCardType.MX4_4AnalogDS3:
                    return "MX4 - 4 Analog Channels + DS3";
                case MXCardType.MX4_4DigitalDS3:
                    return "MX4 - 4 Digital Channels + DS3";
                case MXCardType.MX4_4AnalogQPSK:
                    return "MX4 - 4 Analog Channels + QPSK";
                case MXCardType.MX4_4DigitalQPSK:
                    return "MX4 - 4 Digital Channels + QPSK";
                case MXCardType.MX4_4AnalogAsiInOut:
                    return "MX4 - 4 Analog Channels + ASI IN - OUT";
                case MXCardType.MX4_4DigitalAsiInOut:
                    return "MX4 - 4 Digital Channels + ASI IN - OUT";
                case MXCardType.MX4_4AnalogAsiDualIn_MCD:
                    return "MX4 - 4 Analog Channels + ASI DUAL IN With MCD";
                case MXCardType.MX4_4DigitalAsiDualIn_MCD:
                    return "MX4 - 4 Digital Channels + ASI DUAL IN With MCD";
                case MXCardType.MX4_4AnalogFastIn_MCD:
                    return "MX4 - 4 Analog Channels + FASI IN With MCD";
                case MXCardType.MX4_4DigitalFastIn_MCD:
                    return "MX4 - 4 Digital Channels + FASI IN With MCD";
                case MXCardType.MX4_4AnalogE3_MCD:
                    return "MX4 - 4 Analog Channels + E3 With MCD";
                case MXCardType.MX4_4DigitalE3_MCD:
                    return "MX4 - 4 Digital Channels + E3 With MCD";
                case MXCardType.MX4_4AnalogDS3_MCD:
                    return "MX4 - 4 Analog Channels + DS3 With MCD";
                case MXCardType.MX4_4DigitalDS3_MCD:
                    return "MX4 - 4 Digital Channels + DS3 With MCD";
                case MXCardType.MX4_4AnalogQPSK_MCD:
                    return "MX4 - 4 Analog Channels + QPSK With MCD";
                case MXCardType.MX4_4DigitalQPSK_MCD:
                    return "MX4 - 4 Digital Channels + QPSK With MCD";
                case MXCardType.MX4_4AnalogAsiInOut_MCD:
                    return "MX4 - 4 Analog Channels + ASI IN - OUT With MCD";
                case MXCardType.MX4_4DigitalAsiInOut_MCD:
                    return "MX4 - 4 Digital Channels + ASI IN - OUT With MCD";
                // Unknown and any member without a case land here, so chaining IntToMXCardType and
                // this method turns any unmapped code, such as 131, into "Unknown Card Type".
                default:
                    return "Unknown Card Type";
            }
        }

        /// <summary>
        /// Translate a Member of the MXFramework.MXCardType enum to an int.
        /// </summary>
        /// <param name="Card">The member to be translated.</param>
        /// <returns>The int that represent the type of the card.</returns>
        public static int MXCardTypeToInt(MXCardType Card)
        {
            // Members are listed in a different order from IntToMXCardType, but each pair of cases
            // matches, so converting a known code to a member and back gives the same number.
            switch (Card)
            {
                case MXCardType.MFU:
                    return 100;
                case MXCardType.MX1_420:
                    return 110;
                case MXCardType.MX1_422:
                    return 111;
                case MXCardType.MX2_420:
                    return 120;
                case MXCardType.MX2_422:
                    return 121;
                // The MX4 four-channel values keep the pairing of IntToMXCardType, Analog on the
                // even code and Digital on the odd one, so MX4_4AnalogE3 returns 144 and
                // MX4_4DigitalE3 returns 145.
                case MXCardType.MX4_4AnalogAsiDualIn:
                    return 140;
                case MXCardType.MX4_4DigitalAsiDualIn:
                    return 141;
                case MXCardType.MX4_4AnalogFastIn:
                    return 142;
                case MXCardType.MX4_4DigitalFastIn:
                    return 143;
                case MXCardType.MX4_4AnalogE3:
                    return 144;
                case MXCardType.MX4_4DigitalE3:
                    return 145;
                case MXCardType.MX4_4AnalogDS3:
                    return 146;
                case MXCardType.MX4_4DigitalDS3:
                    return 147;
                case MXCardType.MX4_4AnalogQPSK:
                    return 148;
                case MXCardType.MX4_4DigitalQPSK:
                    return 149;
                case MXCardType.MX4_4AnalogAsiInOut:
                    return 150;
                case MXCardType.MX4_4DigitalAsiInOut:
                    return 151;
                case MXCardType.MX1_2_8IP:
                    return 160;
                case MXCardType.MX1_2_8ASI:
                    return 161;
                case MXCardType.MX1_2_8QAM:
                    return 162;
                case MXCardType.MX1_2_8QPSK:
                    return 163;
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                    return 164;
                case MXCardType.MX1_2_8TS_Genlock:
                    return 165;
                case MXCardType.MX1_2_8DVB_BB_ASI:
                    return 166;
                case MXCardType.MX1_2_8TS:
                    return 167;
                case MXCardType.MX1_2_8_ATSC:
                    return 168;
                case MXCardType.MX1_2_8_BB_ASI:
                    return 169;
                case MXCardType.MX1_2_8TS_IP:
                    return 170;
                // These return values must stay equal to the case labels in IntToMXCardType, for
                // example 210 in both directions for MX1_420_NEW; changing only one side makes
                // that member come back as Unknown or as another member after a round trip.
                case MXCardType.MFU_NEW:
                    return 200;
                case MXCardType.MX1_420_NEW:
                    return 210;
                case MXCardType.MX1_422_NEW:
                    return 211;
                case MXCardType.MX2_420_NEW:
                    return 220;
                case MXCardType.MX2_422_NEW:
                    return 221;
                case MXCardType.MX4_422_NEW:
                    return 231;
                // Each _MCD value is the matching non-MCD value plus 100, so MX4_4AnalogQPSK
                // returns 148 above and MX4_4AnalogQPSK_MCD returns 248 here.
                case MXCardType.MX4_4AnalogAsiDualIn_MCD:
                    return 240;
                case MXCardType.MX4_4DigitalAsiDualIn_MCD:
                    return 241;
                case MXCardType.MX4_4AnalogFastIn_MCD:
                    return 242;
                case MXCardType.MX4_4DigitalFastIn_MCD:
                    return 243;
                case MXCardType.MX4_4AnalogE3_MCD:
                    return 244;
                case MXCardType.MX4_4DigitalE3_MCD:
                    return 245;
                case MXCardType.MX4_4AnalogDS3_MCD:
                    return 246;
                case MXCardType.MX4_4DigitalDS3_MCD:
                    return 247;
                case MXCardType.MX4_4AnalogQPSK_MCD:
                    return 248;
                case MXCardType.MX4_4DigitalQPSK_MCD:
                    return 249;
                case MXCardType.MX4_4AnalogAsiInOut_MCD:
                    return 250;
                case MXCardType.MX4_4DigitalAsiInOut_MCD:
                    return 251;
                default:
                    // Unknown and any member without a case give 0, which no card code uses, so
                    // callers can treat 0 as "no valid card".
                    return 0;
            }            
        }
    }
}
