/*
 * Reads a software image file in 36-byte lines and sends it over UDP to a unit on port 2901, one
 * 1408-byte packet at a time. Each packet carries a 4-byte header (download type, line count of
 * the last packet, and a little-endian packet counter) followed by 39 lines. SendSoftware waits
 * for the unit to echo the header before the next packet is sent, retrying a packet up to 20
 * times. Sending stops after the packet holding the line whose first four bytes read,
 * little-endian, as 0x7FFFFFE4, or on the first failed or mismatched reply.
 */
using System;
using System.Threading;
using System.Windows;
using System.IO;

namespace MXFramework
{
    /// <summary>
    /// Bundles the four strings SendSoftware(object) needs, so they can travel through a single
    /// object parameter.
    /// </summary>
    public class SoftwareLoaderVars
    {
        public SoftwareLoaderVars(string NLocalIP, string NDestIP, string NFilePath, string NUnitName) 
            {LocalIP = NLocalIP; DestIP = NDestIP; FilePath = NFilePath; UnitName = NUnitName; } 
        public string LocalIP, DestIP, FilePath, UnitName;
    }

    /// <summary>
    /// A class used to send software to the MX units
    /// </summary>
    public class MXSoftwareLoader
    {
        /// <summary>
        /// Each send attempt is polled in 30 ms steps for up to 3000 ms, so one attempt waits about
        /// 100 polls at most.
        /// </summary>
        const int KTimeOutInMilli=3000;

        private const int KCheckTimeUnitsInMilliSecs=30;
        /// <summary>
        /// A packet body holds 39 lines of 36 bytes, which is 1404 bytes; with the 4-byte header
        /// this fills the 1408-byte send buffer.
        /// </summary>
        private const int STRINGS_IN_PACKET=39;
        private const int PROGRAM_DOWNLOAD_TYPE=0x14;
        private const int GET_LEAF_TYPE=0x15;
        private const int SET_LEAF_TYPE=0x16;
        private const int GET_MEASURE_TYPE=0x1E;
        private const int GET_ALGOR_TYPE=0x1F;
        private const int SET_ALGOR_TYPE=0x20;
        private const int NEXT_STREAM_PACKET=40;
        
        /// <summary>
        /// Read only by the parameterless SendSoftware, so they must be set before it is called.
        /// </summary>
        public string NLocalIP;
        public string NDestIP;
        public string NFilePath;
        public string NUnitName;

	    public MXSoftwareLoader()
		{
		}

        /// <summary>
        /// Returns the first ByteCount bytes and replaces ByteArray with the remainder; ByteCount
        /// must not exceed the array length.
        /// </summary>
        private byte [] SnapBytesFromByteArray (ref byte[] ByteArray , int ByteCount)
        {
            byte [] TempByte=new byte[ByteCount];
            byte [] TempBig=new byte[ByteArray.Length-ByteCount];

            for(int i=0;i<ByteCount;i++)
                TempByte[i]=ByteArray[i];
            for(int i=ByteCount; i<ByteArray.Length; i++)
                TempBig[i-ByteCount]=ByteArray[i];
            
            ByteArray=TempBig;
            return TempByte;
        }
        /// <summary>
        /// Reads the first four bytes as little-endian: each pass snaps the next byte and weights
        /// it by 256^(3-i), so {0x01,0x02,0x00,0x00} gives 1 + 2*256 = 513. Only the local
        /// parameter is shortened, and the caller's array is left as it was.
        /// </summary>
        private ulong ByteArrayToULong(byte [] LongNum)
        {
            ulong MyLong=0;
            for(int i=3;i>=0;i--)
                MyLong=MyLong+(ulong)(SnapBytesFromByteArray(ref LongNum, 1)[0]* System.Math.Pow(256, (3-i)));
            return MyLong;
        }

        /// <summary>
        /// Both arrays must be at least size bytes long.
        /// </summary>
        private bool ByteArraysEqual(byte []Array1, byte [] Array2, int size)
        {
            for(int i=0; i<size;i++)
                if(Array1[i]!=Array2[i])
                    return false;
            return true; }

        /// <summary>
        /// Copies one 36-byte line from read_p into bytes_p at offset place: four bytes first, then
        /// 32 more.
        /// </summary>
        private bool ReadWriteHexLine(byte []read_p, ref byte[] bytes_p, ulong place)
        {
            bool eof=false;
            for(int k=0;k<4;k++) bytes_p[(ulong)((long)place+k)]=read_p[k];
            byte []LongCheck=new byte[4];
            for(int k=0;k<4;k++) LongCheck[k]=read_p[k];
            ulong number = ByteArrayToULong(LongCheck);
            // Only this marker value ends the transfer; the line holding it is still copied and
            // sent.
            if(number == 0x7FFFFFE4UL)
                eof=true;
            // SET_ALGOR_TYPE is 0x20, which here is only the count of 32 bytes that follow the
            // first four.
            for(int k=0;k<SET_ALGOR_TYPE;k++)
                bytes_p[(ulong)((long)place+4+k)]=read_p[k+4];
            return eof;
        }
        /// <summary>
        /// Sends the software file given in NFilePath to the unit at NDestIP from the local address NLocalIP.
        /// </summary>
        public void SendSoftware()
        {
            SendSoftware(new SoftwareLoaderVars(this.NLocalIP, this.NDestIP, this.NFilePath, this.NUnitName));
        }
        /// <summary>
        /// The object-typed parameter matches the ParameterizedThreadStart signature; an argument
        /// that is not a SoftwareLoaderVars leaves LoaderVars null.
        /// </summary>
        public void SendSoftware(object ObjectLoaderVars)
        {
            SoftwareLoaderVars LoaderVars = ObjectLoaderVars as SoftwareLoaderVars;

            bool failed=false;
            UdpStringConnector testconnect=new UdpStringConnector(LoaderVars.DestIP, 2901, new byte[0]);
     	    byte [] buf = new byte [1408];
            byte [] readbuf = new byte[36*STRINGS_IN_PACKET];
            byte [] putbuf=new byte[36+4+STRINGS_IN_PACKET];

            bool first=true;
            bool eof=true;
            int counter=0;  //counter sent to HIL is a 2 byte little endian value

            int poststrings=0;
            byte onechar;
            FileStream sr;

            // 0x14 is used here only as a count, so each packet gets up to 20 send attempts.
            int NumOfSendRetries = PROGRAM_DOWNLOAD_TYPE;
            sr = new FileStream(LoaderVars.FilePath, FileMode.Open, FileAccess.Read); 
            testconnect.SendString=buf;
            testconnect.LocalIPAddress=LoaderVars.LocalIP;
            try
            {

                // eof holds true while more packets remain and turns false once the end marker
                // line has been read.
                while(eof)
                {
                    //read next packet(39 x 36) into array
                    if(first)
                    {
                        first=false;
                        // The first packet takes 7 raw lines (252 bytes) without the marker check,
                        // and poststrings stays 0 for it.
                        for(int i=0;i<7;i++)
                            for(int j=0;j<36;j++)
                            {
                                onechar = (byte) sr.ReadByte();
                                readbuf[36*i+j]= onechar;
                            }

                    }
                    else
                    {
                        //read next packet and process
                        for(int i=0;i<STRINGS_IN_PACKET;i++)
                        {
                            for(int j=0;j<36;j++)
                            {
                                onechar=(byte)sr.ReadByte();
                                putbuf[j]=onechar;
                            }
                            //process one line...check eof...
                            //return 1 if eof
                            
                            if(this.ReadWriteHexLine(putbuf,ref readbuf,(ulong)(36*i)))
                            {
                                eof=false; //fini gracias
                                poststrings=i+1;//count lines of last packet
                                break;
                            }
                        }
                    }
                    //prepare UDP packet buffer
                    buf[0]=(byte)PROGRAM_DOWNLOAD_TYPE;
                    // Stays 0 for every packet except the last, where it is the number of lines
                    // read before and including the marker.
                    buf[1]=(byte)poststrings;
                    // Counter split little-endian: packet 300 gives buf[2]=44 and buf[3]=1.
                    buf[2]=(byte)(counter%256);
                    buf[3]=(byte)(counter/256);

                    for(int i=4;i<1408;i++) //36 x 39 + 4 = 1408
                        buf[i]=readbuf[i-4];

                    //send to HIL

                    //try sending several times
                    for(int i=0;i<NumOfSendRetries;i++)
                    {
                        // A new connector per attempt, because SendAndRecieveString opens its own
                        // socket and the previous one has been closed.
                        testconnect=new UdpStringConnector(LoaderVars.DestIP, 2901, buf);
                        testconnect.LocalIPAddress=LoaderVars.LocalIP;
                        ThreadStart StartConnection=new ThreadStart(testconnect.SendAndRecieveString);
                        Thread ConnectionThread=new Thread(StartConnection);
                        ConnectionThread.Start();
                        try
                        {
							
                            int sleeptotal=0;
                            // Polls the worker thread's flag, so a unit that never replies costs
                            // about 3 seconds per attempt.
                            while (sleeptotal<KTimeOutInMilli && testconnect.RecievedResponse==false)
                            {
                                Thread.Sleep(KCheckTimeUnitsInMilliSecs);	
                                sleeptotal=sleeptotal+KCheckTimeUnitsInMilliSecs;
                            }
                            try
                            {
                                // Closing the socket ends the worker's blocking Receive before the
                                // thread is aborted.
                                testconnect.CloseSocket();

                            }
								
                            catch
                            {
                            }
                        }
                        finally
                        {
                            if (ConnectionThread.ThreadState == System.Threading.ThreadState.Suspended)
                                ConnectionThread.Resume();
                            ConnectionThread.Abort();
                        }
                        if(!testconnect.RecievedResponse)
                        {
                            if(i==NumOfSendRetries-1) System.Windows.Forms.MessageBox.Show("Error In Sending", "Error");
                            failed=true;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The unit must answer and echo the 4-byte header, so a reply to a different
                    // packet number also stops the transfer.
                    if(!testconnect.RecievedResponse || !ByteArraysEqual(testconnect.RecievedString, buf, 4))
                    {
                        System.Windows.Forms.MessageBox.Show("No Response Received or Received Response is Corrupted", "Error");
                        failed=true;
                        break;
                    }
                    // Counter advances only after a matching echo, so a resent packet keeps its
                    // number.
                    counter++;
                    Thread.Sleep(10);
                }
            }
            catch
            {
                // Any exception while reading or sending, including one thrown after a message
                // box, ends with this message.
                failed=true;
                System.Windows.Forms.MessageBox.Show("The file was NOT sent successfully", "Error");
            }
            // Runs after both normal completion and failure, but the stream is opened outside the
            // try, so an open failure leaves this method before reaching it.
            sr.Close();
        }
		
    }
}
