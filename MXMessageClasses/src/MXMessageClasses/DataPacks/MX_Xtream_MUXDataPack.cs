using System;
using System.Xml;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// MUX remap of one service: the MUX input, old and new service ID and its PID remaps. In the
    /// unit's mux.xml a pack is a "service" element with one "pid" element per PID.
    /// </summary>
    public class MX_Xtream_MUXDataPack
    {
        public const int KMaxPids = 20;
        private const string KService = "service";
        private const string KPid = "pid";

        public byte MuxInputId;
        public byte PIDsNumber;
        public ushort OldServiceID;
        public ushort NewServiceID;
        public MUXPidsListEntry[] PIDsList;

        public MX_Xtream_MUXDataPack()
        {
            PIDsList = new MUXPidsListEntry[KMaxPids];
            for (int i = 0; i < PIDsList.Length; i++)
                PIDsList[i] = new MUXPidsListEntry();
        }

        public string ToXmlString()
        {
            string Xml = "<" + KService + " input=\"" + MuxInputId + "\" old=\"" + OldServiceID + "\" new=\"" + NewServiceID + "\" pids=\"" + PIDsNumber + "\">\n";
            for (int i = 0; i < PIDsNumber && i < PIDsList.Length; i++)
                Xml += "<" + KPid + " old=\"" + PIDsList[i].OldPID + "\" new=\"" + PIDsList[i].NewPID + "\" outputs=\"" + PIDsList[i].Outputs + "\" info=\"" + PIDsList[i].Info + "\" />\n";
            return Xml + "</" + KService + ">\n";
        }

        /// <summary>
        /// Returns null for a node that is not a service element.
        /// </summary>
        public static MX_Xtream_MUXDataPack FromXmlNode(XmlNode Node)
        {
            if (Node.Name != KService)
                return null;
            MX_Xtream_MUXDataPack Pack = new MX_Xtream_MUXDataPack();
            Pack.MuxInputId = XMLUtils.GetAttributeByteValue(Node, "input");
            Pack.OldServiceID = XMLUtils.GetAttributeUInt16Value(Node, "old");
            Pack.NewServiceID = XMLUtils.GetAttributeUInt16Value(Node, "new");
            Pack.PIDsNumber = XMLUtils.GetAttributeByteValue(Node, "pids");
            XmlNodeList Pids = Node.SelectNodes(KPid);
            for (int i = 0; i < Pids.Count && i < Pack.PIDsList.Length; i++)
            {
                Pack.PIDsList[i].OldPID = XMLUtils.GetAttributeUInt16Value(Pids[i], "old");
                Pack.PIDsList[i].NewPID = XMLUtils.GetAttributeUInt16Value(Pids[i], "new");
                Pack.PIDsList[i].Outputs = XMLUtils.GetAttributeByteValue(Pids[i], "outputs");
                Pack.PIDsList[i].Info = XMLUtils.GetAttributeByteValue(Pids[i], "info");
            }
            return Pack;
        }
    }
}
