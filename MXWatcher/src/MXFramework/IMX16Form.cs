/*
 * Four named modes, plus a contract that takes one of them through SwitchToMode.
 */
namespace MXFramework
{
    public enum MX16Mode
    {
        InNormalMode,
        InQuadMode,
        In10ChannelsMode,
        In16ChannelsMode
    }

    public interface IMX16Form
    {
        void SwitchToMode(MX16Mode Mode);
    }
}
