/*
 * Checks that connecting to an MX1_2 unit fills its config, decoder and IP output data packs with
 * what that unit reports.
 */
using MXFramework;
using MXMessageClasses.DataPacks;
using Xunit;

namespace MXWatcher.Tests
{
    public class UnitTests
    {
        [Fact]
        public void ConnectionFillsTheDataPacksOfAnMX1_2Unit()
        {
            WorkFolder.Create();
            MXUnit Unit = StandIn.Connected("127.0.0.12", "MX1_2");
            Assert.True(Unit.Connected);
            Assert.Equal(MXCardType.MX1_2_8QPSK, Unit.SaveToConfigDataPack().CardType);
            Assert.Equal(2, Unit.Decoders.Count);
            Assert.Equal(101u, ((MX1_2_DecoderInfoDataPack)Unit.Decoders[0].DecoderInfo).ServiceId);
            Assert.Equal(4, Unit.Decoders[0].DecoderServices.Count);
            // The IP output data pack is indexed with 1, and that entry's InstanceId must be 1.
            Assert.Equal(1, Unit.SaveToIPOutputDataPack()[1].InstanceId);
        }
    }
}
