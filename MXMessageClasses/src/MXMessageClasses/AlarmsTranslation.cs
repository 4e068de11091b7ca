/*
 * Maps a flat alarm number to a readable label. The numbers fall into consecutive audio, video and
 * input ranges, and the constructor derives the range bounds from the unit's channel and input
 * counts. GetAlarm finds the range a number falls in and names the alarm within that range.
 */
using System.Text;

namespace MXMessageClasses
{
    class AlarmsTranslation
    {
        int MAX_AUDIO_CHANNELS;
        int MAX_NUMBER_OF_CHANNELS;
        int MAX_NUMBER_OF_INPUTS;

        int AUDIO=0;
        int VIDEO;
        int START_NUMBER;

        /// <summary>
        /// Indexed by input type, each type owning a block of MAX_NUMBER_OF_INPUTS + 1 alarm
        /// numbers; the trailing space lets the slot number be appended directly.
        /// </summary>
        string[] Inputs = {"ASI Input ", 
            "FASI Input ", 
            "QPSK Input ", 
            "8PSK Input ", 
            "QAM Input ", 
            "DS3 Input ", 
            "E3 Input ", 
            "IP Input ",
            "HDD Input ",
            "DVBT Input ",
            "DVBS2 Input "};
        
        public AlarmsTranslation(int max_audio_channels, int max_number_of_channels, int max_number_of_inputs)
        {
            MAX_AUDIO_CHANNELS = max_audio_channels;
            MAX_NUMBER_OF_CHANNELS = max_number_of_channels;
            MAX_NUMBER_OF_INPUTS = max_number_of_inputs;

            AUDIO = 0;
            // Example: 2 audio channels and 4 channels give VIDEO = 1 + 0 + 4 * 2 = 9 and
            // START_NUMBER = 1 + 9 + 4 = 14.
            VIDEO = 1 + AUDIO + max_number_of_channels * max_audio_channels;
            START_NUMBER = 1 + VIDEO + max_number_of_channels;
        }
        
        public string GetAlarm(int AlarmNumber, out int Decoder)
        {
            if (AlarmNumber >= AUDIO && AlarmNumber < VIDEO)
            {
                // Two alarms per decoder: alarm 5 gives decoder 5 / 2 = 2 and label "Audio " + (5
                // % 2 + 1), i.e. "Audio 2".
                Decoder = (AlarmNumber - AUDIO) / 2;
                return "Audio " + (((AlarmNumber - AUDIO) % 2)+1).ToString();
            }
            else if (AlarmNumber >= VIDEO && AlarmNumber < START_NUMBER)
            {
                // With VIDEO = 9, alarm 10 is the video alarm of decoder 1.
                Decoder = AlarmNumber - VIDEO;
                return "Video";
            }
            else
            {
                Decoder = -1;
                // With START_NUMBER 14 and 3 inputs, alarm 20 gives block 6 / 4 = 1 and slot 6 % 4
                // + 1 = 3, i.e. "FASI Input 3"; Decoder is -1 because input alarms belong to no
                // decoder.
                int num = (AlarmNumber - START_NUMBER) / (MAX_NUMBER_OF_INPUTS+1);
                // Numbers past the last input block get an empty label instead of an index error.
                if (Inputs.Length <= num)
                    return "";
                int num2 = (AlarmNumber - START_NUMBER) % (MAX_NUMBER_OF_INPUTS + 1);
                return Inputs[num] + (num2+1).ToString();
        }
    }
}
}
