// Stand-in for MX units (MX1_2, MX_Xtream and MX4_16 receiver/decoder devices), which these
// machines lack. Each unit listens on its own loopback address: UDP port 2901 for the program's
// messages and software loaders, and HTTP port 80 for its XML files. Its state is held in the
// project's own data packs, and frames are built and read with the project's own MXMessageBase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MXUnitStandIn
{
    public class Program
    {
        public const int KPort = 2901;

        /// <summary>
        /// Arguments are address=kind pairs, e.g. 127.0.0.2=MX1_2 127.0.0.3=MX_Xtream
        /// 127.0.0.4=MX4_16; kinds are MX1_2, MX_Xtream, MX4_16, MX16, MX4_16_MCD and MX1_2_NoMCDBISS.
        /// </summary>
        public static void Main(string[] Args)
        {
            if (Args.Length == 0)
            {
                Console.WriteLine("usage: MXUnitStandIn.exe address=kind ... (kinds: " + string.Join(", ", Unit.Kinds) + ")");
                return;
            }
            foreach (string Arg in Args)
            {
                string[] Parts = Arg.Split('=');
                Unit TheUnit = new Unit(Parts[1]);
                Serve(IPAddress.Parse(Parts[0]), TheUnit);
                Console.WriteLine("Unit " + Parts[1] + " on " + Parts[0]);
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static readonly HashSet<IPAddress> Served = new HashSet<IPAddress>();

        public static void Serve(IPAddress Address, Unit TheUnit)
        {
            lock (Served)
                if (!Served.Add(Address))
                    return;
            UdpClient Socket = new UdpClient(new IPEndPoint(Address, KPort));
            Thread Udp = new Thread(delegate () { ServeUdp(Socket, TheUnit); });
            Udp.IsBackground = true;
            Udp.Start();
            TcpListener Listener = new TcpListener(Address, 80);
            Listener.Start();
            Thread Http = new Thread(delegate () { ServeHttp(Listener, TheUnit); });
            Http.IsBackground = true;
            Http.Start();
        }

        private static void ServeUdp(UdpClient Socket, Unit TheUnit)
        {
            while (true)
            {
                IPEndPoint From = new IPEndPoint(IPAddress.Any, 0);
                byte[] Datagram = Socket.Receive(ref From);
                byte[] Answer;
                lock (TheUnit)
                    Answer = TheUnit.Answer(Datagram);
                if (Answer != null)
                    Socket.Send(Answer, Answer.Length, From);
                // A unit given a new control address on this machine answers there as well.
                IPAddress Moved = TheUnit.ControlAddress;
                if (Moved != null && IPAddress.IsLoopback(Moved))
                    Serve(Moved, TheUnit);
            }
        }

        private static void ServeHttp(TcpListener Listener, Unit TheUnit)
        {
            while (true)
            {
                using (TcpClient Client = Listener.AcceptTcpClient())
                {
                    try
                    {
                        AnswerHttp(Client.GetStream(), TheUnit);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// GET of a file the unit holds gives it; a POST of a document the unit can take stores it;
        /// anything else is 404.
        /// </summary>
        private static void AnswerHttp(Stream Connection, Unit TheUnit)
        {
            string RequestLine = ReadLine(Connection);
            int Length = 0;
            string Line;
            while ((Line = ReadLine(Connection)) != "")
                if (Line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    Length = int.Parse(Line.Substring(15).Trim());
            byte[] Body = new byte[Length];
            for (int Read = 0; Read < Length; )
                Read += Connection.Read(Body, Read, Length - Read);
            string[] Parts = RequestLine.Split(' ');
            string Path = Parts[1].TrimStart('/');
            string Content;
            lock (TheUnit)
                Content = Parts[0] == "GET" ? TheUnit.GetFile(Path) : (TheUnit.PostFile(Encoding.UTF8.GetString(Body)) ? "" : null);
            byte[] Answer = Encoding.UTF8.GetBytes(Content ?? "");
            string Head = (Content == null ? "HTTP/1.0 404 Not Found" : "HTTP/1.0 200 OK") +
                "\r\nContent-Type: text/xml\r\nContent-Length: " + Answer.Length + "\r\nConnection: close\r\n\r\n";
            byte[] HeadBytes = Encoding.ASCII.GetBytes(Head);
            Connection.Write(HeadBytes, 0, HeadBytes.Length);
            Connection.Write(Answer, 0, Answer.Length);
        }

        private static string ReadLine(Stream Connection)
        {
            StringBuilder Line = new StringBuilder();
            int Char;
            while ((Char = Connection.ReadByte()) >= 0 && Char != '\n')
                if (Char != '\r')
                    Line.Append((char)Char);
            return Line.ToString();
        }
    }
}
