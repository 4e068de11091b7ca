/*
 * Tests the message layer without a unit. Reply derives from MXMessageBase so that it can reuse
 * the base class's frame builder and decoder: it turns a command's frame back into type, mode,
 * unit type and body, or wraps a body as the frame a unit would answer with. The tests feed these
 * frames to request and command messages and check the parsed data pack and the ErrorOccured and
 * UnitBusy flags. A last test saves a BasicDataNode folder tree to XML and loads it back.
 */
using System.IO;
using BasicDataNode;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;
using Xunit;

namespace MXWatcher.Tests
{
    /// <summary>
    /// Builds reply frames as a unit does, through the project's own frame layout.
    /// </summary>
    public class Reply : MXMessageBase
    {
        /// <summary>
        /// A new Reply is made on each call because GenerateMXMessage and DecodeMXMessage are
        /// reached through an instance.
        /// </summary>
        public static byte[] Make(MXMessageType Type, MXMessageActualMode Mode, byte[] Body, MXType Unit)
        {
            return new Reply().GenerateMXMessage(Type, Mode, Body, Unit);
        }

        /// <summary>
        /// The body of a frame that a message built.
        /// </summary>
        public static byte[] Body(byte[] Frame, out MXMessageType Type, out MXMessageActualMode Mode, out MXType Unit)
        {
            byte[] Body;
            new Reply().DecodeMXMessage(Frame, out Type, out Mode, out Body, out Unit);
            return Body;
        }
    }

    public class MessageTests
    {
        [Fact]
        public void FrameDecodesBackToItsParts()
        {
            BISSMX1_2_CommandMessage Command = new BISSMX1_2_CommandMessage();
            Command.DataPack.DecoderId = 1;
            Command.DataPack.BISSMode = MX1_2_BISSMode.BISS_E;
            MXMessageType Type; MXMessageActualMode Mode; MXType Unit;
            // The command's own frame is split back into its parts through the base class decoder.
            byte[] Body = Reply.Body(Command.SaveToMXMessageString(), out Type, out Mode, out Unit);
            Assert.Equal(MXMessageType.Command, Type);
            Assert.Equal(MXMessageActualMode.BISS, Mode);
            Assert.Equal(MXType.MX1_2, Unit);
            // DecoderId 1 is the first body byte, and the byte the layout writes for the BISS mode
            // comes second.
            Assert.Equal(new byte[] { 1, 0x0E }, new[] { Body[0], Body[1] });
        }

        [Fact]
        public void RequestParsesTheBodyTheCommandOfItsModeWrites()
        {
            ReceiverMX4_16_CommandMessage Command = new ReceiverMX4_16_CommandMessage();
            Command.DataPack.InpFreq = 1234;
            Command.DataPack.SymbRate = 27500;
            Command.DataPack.Control22Khz = true;
            MXMessageType Type; MXMessageActualMode Mode; MXType Unit;
            byte[] Body = Reply.Body(Command.SaveToMXMessageString(), out Type, out Mode, out Unit);

            ReceiverMX4_16_RequestMessage Request = new ReceiverMX4_16_RequestMessage();
            // The command's body is wrapped as a Response with the same mode and unit type, so the
            // request parses exactly the bytes the command wrote, and every field must survive the
            // trip.
            Request.LoadFromMXMessageResponseString(Reply.Make(MXMessageType.Response, Mode, Body, Unit));
            Assert.False(Request.ErrorOccured);
            Assert.Equal(1234u, Request.DataPack.InpFreq);
            Assert.Equal(27500u, Request.DataPack.SymbRate);
            Assert.True(Request.DataPack.Control22Khz);
        }

        [Fact]
        public void ReplyNOKAndBusySetTheFlagsTheCommunicatorChecks()
        {
            VideoMX1_2_CommandMessage Command = new VideoMX1_2_CommandMessage();
            // An empty body is enough for a ReplyNOK to set ErrorOccured and for a Busy reply to
            // set UnitBusy.
            Command.LoadFromMXMessageResponseString(Reply.Make(MXMessageType.ReplyNOK, MXMessageActualMode.Video, new byte[0], MXType.MX1_2));
            Assert.True(Command.ErrorOccured);
            Command.LoadFromMXMessageResponseString(Reply.Make(MXMessageType.Busy, MXMessageActualMode.Video, new byte[0], MXType.MX1_2));
            Assert.True(Command.UnitBusy);
            // The same instance is sent again after a failure, so a good reply clears both flags.
            Command.LoadFromMXMessageResponseString(Reply.Make(MXMessageType.ReplyOK, MXMessageActualMode.Video, new byte[0], MXType.MX1_2));
            Assert.False(Command.ErrorOccured || Command.UnitBusy);
            // A busy reply to a request is not read as the data the request asked for.
            CamMX1_2_RequestMessage Cam = new CamMX1_2_RequestMessage(1);
            // The request is built with 1 as its constructor argument, and a Busy reply with an
            // empty body must set UnitBusy on it.
            Cam.LoadFromMXMessageResponseString(Reply.Make(MXMessageType.Busy, MXMessageActualMode.Cam, new byte[0], MXType.MX1_2));
            Assert.True(Cam.UnitBusy);
        }

        [Fact]
        public void DamagedFrameIsAnError()
        {
            // Raising byte 14 of an otherwise valid response with a 10-byte body by one must make
            // the request set ErrorOccured.
            byte[] Frame = Reply.Make(MXMessageType.Response, MXMessageActualMode.Configuration, new byte[10], MXType.MX4_16);
            Frame[14]++;
            ConfigMXRequestMessage Request = new ConfigMXRequestMessage();
            Request.LoadFromMXMessageResponseString(Frame);
            Assert.True(Request.ErrorOccured);
        }

        [Fact]
        public void DataNodeFolderSavesATreeAndLoadsItBack()
        {
            // Alias holds an ampersand that XML must escape, and Description is empty; both must
            // load back unchanged, along with Version at the root.
            DataNodeFolder Root = new DataNodeFolder("File", new DataNodeFolderCollection(), new DataNodeItemCollection());
            DataNodeFolder Group = new DataNodeFolder("Group", new DataNodeFolderCollection(), new DataNodeItemCollection());
            Group.AddSubItem(new DataNodeItem("Alias", "North & South"));
            Group.AddSubItem(new DataNodeItem("Description", ""));
            Root.AddSubFolder(Group);
            Root.AddSubItem(new DataNodeItem("Version", "4"));
            string File = Path.GetTempFileName();
            Root.SaveToXMLFile(File);

            DataNodeFolder Loaded = new DataNodeFolder(File);
            Assert.Equal("4", Loaded.GetValueOfSubItem("Version"));
            Assert.Equal("North & South", Loaded.GetSubFolderByName("Group").GetValueOfSubItem("Alias"));
            Assert.Equal("", Loaded.GetSubFolderByName("Group").GetValueOfSubItem("Description"));
        }
    }
}
