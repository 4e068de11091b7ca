/*
 * Turns an MX1_2_DownStat into a readable status line. It covers the stages from no download
 * through erase and write to failed or completed.
 */
using System;

namespace MXFramework
{
    public class MX1_2_DownStatConvertor
    {
        public static string MX1_2_DownStatToString(MX1_2_DownStat DownloadStatus)
        {
            switch (DownloadStatus)
            {
                case MX1_2_DownStat.GUI_NO_DWNLD:
                    return "No Download";
                case MX1_2_DownStat.GUI_DWNLD_IN_PROGRESS:
                    return "Download In Progress";
                case MX1_2_DownStat.GUI_FLASH_ERASE_IN_PROGRESS:
                    return "Flash Erase In Progress";
                case MX1_2_DownStat.GUI_FLASH_WRITE_IN_PROGRESS:
                    return "Flash Write In Progress";
                case MX1_2_DownStat.GUI_DWNLD_FAILED:
                    return "Download Failed";
                case MX1_2_DownStat.GUI_DWNLD_COMPLETED:
                    return "Download Completed";
                // A status code not listed here shows as Status Unknown, with no exception raised.
                default:
                    return "Status Unknown";
            }
        }
    }
}
