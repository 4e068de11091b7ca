using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MXMessageClasses;

namespace MXFramework
{
	public class EConnectionError : Exception
	{
		public EConnectionError()
			: base() 
		{
		}
	}
	/// <summary>
	/// A class used to send and recieve strings using UDP protocol
	/// </summary>
	/// 

	internal class UdpStringConnector
	{
		const int KMaxBufSize=1024;

		/// <summary>
		/// The constructor of the UdpStirngConnector
		/// </summary>
		/// <param name="IPAdd">The IP Address of the destination</param>
		/// <param name="Port">The port number</param>
		/// <param name="SendStr">The string we want to send</param>
		public UdpStringConnector(string IPAdd,int Port,byte [] SendStr)
		{
			m_IPAddress=IPAdd;
			m_Port=Port;
			try
			{
				m_LocalHostEntry=Dns.GetHostEntry(Dns.GetHostName());	
			}
			catch (Exception e)
			{
				throw new Exception("Local Host not found"+e.ToString());
				
			}
			m_SendString=SendStr;
		}

		/// <summary>
		/// Constructor for the UdpStringConnector for recieving data only
		/// </summary>
		/// 
		public UdpStringConnector()
		{
			try
			{
				m_LocalHostEntry=Dns.GetHostEntry(Dns.GetHostName());	
			}
			catch (Exception e)
			{
				throw new Exception("Local Host not found"+e.ToString());
				
			}
		}

		/// <summary>
		/// Set by the thread running SendAndRecieveString and polled from the caller's thread.
		/// </summary>
		private bool m_RecievedResponse=false;
		private UdpClient m_Socket;
		private byte [] m_SendString;
		private byte []	m_RecievedString=null;

		/// <summary>
		/// A property that indicates if we got a response from the send destination,
		/// will allways be false before SendAndRecieveData is called.
		/// </summary>
		/// 
		public bool RecievedResponse 
		{
			get 
			{
				return m_RecievedResponse;
			}
		}

		/// <summary>
		/// A property to set the stirng that the UdpStringConnector will send
		/// </summary>
		/// 

		public byte [] SendString
		{
			set
			{
				m_SendString=value;
			}
		}

		/// <summary>
		/// A property to get the stirng that the UdpStringConnector recieved
		/// </summary>
		/// 
		public byte [] RecievedString
		{
			get
			{
				return m_RecievedString;
			}
		}

		private IPHostEntry m_LocalHostEntry;
		private string m_IPAddress;
		private int m_Port;

		private string m_LocalIPAddress=null;

		/// <summary>
		/// A string that is the IP of the local IP recevie/send address. If null, then the first IP in the dns name will be used
		/// </summary>
		/// 
		public string LocalIPAddress 
		{
			get 
			{
				return m_LocalIPAddress;
			}
			set 
			{
				m_LocalIPAddress=value;
			}
		}

		/// <summary>
		/// Function to send and recieve the string.
		/// </summary>
		/// 
		public void SendAndRecieveString()
		{	
			// Every exception, including those rethrown by the inner catches, ends in the empty
			// outer catch. The caller learns of failure only because RecievedResponse stays false.
			try
			{
				// A new socket is made on every call. Closing it from another thread is what ends
				// a Receive that is still blocked.
				m_Socket=new System.Net.Sockets.UdpClient(AddressFamily.InterNetwork);

				IPAddress NewAddress;
				try 
				{
					int IPToCreate=0;
					if(m_LocalIPAddress==null)
						IPToCreate=0;
					else
					{
						// If several local addresses match, the last one wins. With no match,
						// index 0 is used.
						for(int RunIp=0;RunIp<m_LocalHostEntry.AddressList.Length;RunIp++)
						{
							if(m_LocalHostEntry.AddressList[RunIp].ToString()==m_LocalIPAddress)
								IPToCreate=RunIp;
						}
						IPEndPoint LocalEndPoint=new IPEndPoint(m_LocalHostEntry.AddressList[IPToCreate],m_Port);
						m_Socket.Client.Bind(LocalEndPoint);
					}
				}
				catch (Exception e)
				{
					throw new Exception("Local Host not found"+e.ToString());
				}

				try
				{
					
					IPHostEntry MauIpEntry=null;
					// A dotted address is used as it is. Any other text is looked up in DNS, and
					// the first address returned becomes the target.
					if(IPAddress.TryParse(m_IPAddress, out NewAddress))
					{
						MauIpEntry=new IPHostEntry();
						MauIpEntry.AddressList=new IPAddress[]{NewAddress};
					}
					else
					{
						MauIpEntry=Dns.GetHostEntry(m_IPAddress);	
					}
					IPEndPoint RemoteTarget=new IPEndPoint(MauIpEntry.AddressList[0],m_Port);
					
					
					byte [] SendBuf=m_SendString;
					int ReturnVal=m_Socket.Send(SendBuf,SendBuf.Length,RemoteTarget);

					//wait to recieve response.
					
					byte [] RecvBuf=new byte[1500];
					// Blocks until a datagram arrives. The returned array replaces the 1500-byte
					// buffer, so its length is that of the datagram.
					RecvBuf=m_Socket.Receive(ref RemoteTarget); 
						
					
					this.m_RecievedString=new byte [RecvBuf.Length];
					for(int i=0;i<RecvBuf.Length;i++)
						m_RecievedString[i]=RecvBuf[i];
					m_RecievedResponse=true;
				
				}
				catch (Exception e)
				{
					throw new Exception("Remote Host not found"+e.ToString());
				}
			}
			catch
			{
			}
		}
		public System.Net.IPAddress []GetAllIPAddressesOfMachine()
		{
			return m_LocalHostEntry.AddressList;
		}

		public void CloseSocket()
		{
			m_Socket.Close();
		}
	}


	/// <summary>
	/// Functions to create an Communicator to communicate with an MX Unit.
	/// The Communicator puts a string that represents a request (Or a commad)
	/// in a packet, and sends it to the Unit. It waits for the unit's response,
	/// and puts it into the message that was sent
	/// </summary>
	/// 

	public class MXCommunicator: IDisposable ,IAbortBehaviour
	{
		/// <summary>
		/// Getter to get all the IPAddresses of a machine
		/// </summary>
		/// 
		/// 
		/// 
		/// 
		public static IPAddress[] GetAllLocalIPAddresses()
		{
			// On any failure the error is shown in a message box and an empty array is returned.
			// Callers must handle a length of zero.
			try
			{
				UdpStringConnector Con=new UdpStringConnector();
				return Con.GetAllIPAddressesOfMachine();	   
			}
			catch (System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message+"ST:\n"+e.StackTrace);
				return new IPAddress[0];
			}

		}

		/// <summary>
		/// Constructor of MXCommunicator object with IP Address, port number and user-defined timeout
		/// </summary>
		/// 
		public MXCommunicator(string IPAdd,int ComPort, int TimeOut)
		{
			m_Port=ComPort;
			m_IP=IPAdd;
			this.m_TimeOutInMilli=TimeOut;
		}

		/// <summary>
		/// Constructor of MXCommunicator object with IP Address and port number. Timeout will be default
		/// </summary>
		/// 
		public MXCommunicator(string IPAdd,int ComPort)
		{
			m_Port=ComPort;
			m_IP=IPAdd;
			this.m_TimeOutInMilli=KTimeOutInMilli;
		}
		/// <summary>
		/// Poll step of the wait loop. With the 3000 ms default timeout this gives at most 100
		/// checks for a reply, an abort or the timeout.
		/// </summary>
		const int KCheckTimeUnitsInMilliSecs=30;

		/// <summary>
		/// Default time out in miliseconds
		/// </summary>
		const int KTimeOutInMilli=3000;
		/// <summary>
		/// Default time to wait after the response was recieved.
		/// </summary>
		/// 
		const int KDefaultLoadWaitTimeInMilli=0;

		/// <summary>
		/// Default time in miliseconds to wait before retrying to send the request after busy error occurs.
		/// </summary>
		const int KDefaultWaitTimeAfterBusy=2000;
		/// <summary>
		/// Interactive sends are tried up to 10 times; silent background sends only 2.
		/// </summary>
		const int KMaxConnectionAttempts=10;
		const int KMaxSilentConnectionAttempts=2;
		 

		/// <summary>
		/// A property that returns the destination IP Address
		/// </summary>
		public string IP
		{
			get
			{
				return this.m_IP.ToString();
			}
			set
			{
				m_IP=value;
			}
		}
		private string m_IP;


		/// <summary>
		/// A property that returns or sets the local IP Address
		/// </summary>
		public string LocalIP
		{
			get
			{
				return this.m_LocalIP;
			}
			set
			{
				m_LocalIP=value;
			}
		}
		private string m_LocalIP;

		
		/// <summary>
		/// A property that returns the destination port number
		/// </summary>
		public int Port
		{
			get
			{
				return m_Port;
			}
			set
			{
				m_Port=value;
			}
		}
		private int m_Port;

		/// <summary>
		/// A property that returns the time out in miliseconds that was defined when the object was created
		/// </summary>
		public int TimeOutInMilli
		{
			get
			{
				return m_TimeOutInMilli;
			}
			set
			{
				m_TimeOutInMilli=value;
			}
		}


		private int m_TimeOutInMilli;

		private bool m_Aborted;

		/// <summary>
		/// Sends a message to the MX Unit
		/// </summary>
		/// <param name="MXMessage">The message to send</param>
		/// <param name="Silent">Indicates if we are sending it silently, without showing any information boxes to the user</param>
		/// <returns>If the message was sent successfully</returns>
		/// 

	
		public bool SendMXMessage(IMXMessage MXMessage,bool Silent)
		{
			return SendMXMessage(MXMessage,null,Silent);
		}

		//synchronization object
		private static object locker=new object();
		//availability flag
		private static bool islocked=false;
		/// <summary>
		/// One wait form is shared by every communicator. It is shown when another send already
		/// holds the lock.
		/// </summary>
		private static MXWatcher.UPleaseWaitForm WaitForm=new MXWatcher.UPleaseWaitForm();
		/// <summary>
		/// Sends a message to the MX Unit, and shows a meaningful connection attempt message to the user
		/// </summary>
		/// <param name="MXMessage">The message to send</param>
		/// <param name="ConnectionTitle">Title for connection discription box</param>
		/// <param name="Silent">Indicates if we are sending it silently, without showing any information boxes to the user</param>
		/// <returns>If the message was sent successfully</returns>
		public bool SendMXMessage(IMXMessage MXMessage,string ConnectionTitle,bool Silent)
		{
			// islocked is read outside the lock only to decide whether to show the wait form. The
			// lock below is what serializes the sends.
			if(islocked)
			{
				if(!Silent && !ConnectionAttempt.IgnoreShow)
				{
					WaitForm.Show();
					System.Windows.Forms.Application.DoEvents();
				}
			}
			islocked=true;

			// The lock object is static, so only one message is in flight at a time across all
			// communicators, including the background poll.
			lock(locker)
			{
				try
				{
					islocked=true;
					if(!Silent && !ConnectionAttempt.IgnoreShow)
						WaitForm.Hide();
					int MaxConnectionAttempts;
					if(Silent)
						MaxConnectionAttempts=KMaxSilentConnectionAttempts;
					else
						MaxConnectionAttempts=KMaxConnectionAttempts;
					

					int ConnectionAttemptNumber=1;
					//We are not sure if the IP is 255.255.255.255 (in this case we need an IP entry)
					//or in DNS format. We check if it is an IP first and act accordingly
					UdpStringConnector StringConnector=null;
					
					
						
						// Registers this instance so that an abort from the connection dialog
						// reaches OnAbort.
						ConnectionAttempt.AbortBehaviour=this;
						m_Aborted=false;
						if(!Silent)
							ConnectionAttempt.ShowForm(ConnectionTitle,MXMessage.GetLoadText(),ConnectionAttemptNumber);
				
					
					do
					{
						if(!Silent)
							ConnectionAttempt.ConnectionAttemptNumber=ConnectionAttemptNumber;
						// A new connector is built for each attempt, because each attempt's socket
						// is closed at the end of its wait.
						StringConnector=new UdpStringConnector(m_IP,m_Port,MXMessage.SaveToMXMessageString());
						StringConnector.LocalIPAddress=this.LocalIP;
						IPAddress [] AdressList=StringConnector.GetAllIPAddressesOfMachine();
						if(AdressList.Length==0)
							throw new Exception("Can't find any IP Addresses for this machine");
						ThreadStart StartConnection=new ThreadStart(StringConnector.SendAndRecieveString);
						Thread ConnectionThread=new Thread(StartConnection);
						ConnectionThread.Start();
						try
						{
							
							int sleeptotal=0;
							// DoEvents keeps the UI, including the abort button, responsive during
							// non-silent sends.
							while (sleeptotal<m_TimeOutInMilli && StringConnector.RecievedResponse==false && m_Aborted==false)
							{
								Thread.Sleep(KCheckTimeUnitsInMilliSecs);	
								sleeptotal=sleeptotal+KCheckTimeUnitsInMilliSecs;
								if(!Silent)
									System.Windows.Forms.Application.DoEvents();
							}
							try
							{
								// If no reply came, closing the socket unblocks the worker's
								// Receive.
								StringConnector.CloseSocket();

							}
								
							catch
							{
							}
						}
						finally
						{
							// Aborting a suspended thread throws, so the thread is resumed first.
							if(ConnectionThread.ThreadState==System.Threading.ThreadState.Suspended)
								ConnectionThread.Resume();
							ConnectionThread.Abort();
						}

						if(StringConnector.RecievedResponse==true)
							MXMessage.LoadFromMXMessageResponseString(StringConnector.RecievedString);
						if(MXMessage.UnitBusy)
							System.Threading.Thread.Sleep(KDefaultWaitTimeAfterBusy);

					} while(((!StringConnector.RecievedResponse)||MXMessage.ErrorOccured||MXMessage.UnitBusy)&&((ConnectionAttemptNumber++<MaxConnectionAttempts)&&!m_Aborted));
					// An error or busy state after the last attempt counts as failure, even if a
					// reply arrived.
					if(m_Aborted || MXMessage.ErrorOccured || MXMessage.UnitBusy)
					{
						return false;
					}
					if(StringConnector.RecievedResponse==false)
					{
						
						if(!Silent)
						{
							using(UConnectionErrorForm ConnectionErrorForm = new UConnectionErrorForm())
							{
								// Retry recurses while still holding the lock. The same thread may
								// re-enter a Monitor lock, so this does not block. The attempt
								// count starts again at 1, and the retry is always non-silent.
								if(ConnectionErrorForm.ShowDialog()==System.Windows.Forms.DialogResult.Retry)
									return SendMXMessage(MXMessage,ConnectionTitle,false);
								else
									return false;
							}
						}
						else
						{
							return false;
						}
					}
				
					// A negative wait means the default of 0 ms. Any pause here holds the lock and
					// delays every other send.
					int LoadTimeInMilli=MXMessage.WaitLoadTimeInMilli;
					if(LoadTimeInMilli<0)
						LoadTimeInMilli=KDefaultLoadWaitTimeInMilli;
					System.Threading.Thread.Sleep(LoadTimeInMilli);
					return true;
				}
				catch (System.Exception)
				{
					if(!Silent)
					{
						using(UConnectionErrorForm ConnectionErrorForm = new UConnectionErrorForm())
						{
							if(ConnectionErrorForm.ShowDialog()==System.Windows.Forms.DialogResult.Retry)
								return SendMXMessage(MXMessage,ConnectionTitle,false);
							else
								return false;
						}
					}
					else
					{
						return false;
					}
				}
					
				finally
				{
					// Runs on every return path, including the return of a recursive retry.
					islocked=false;
					if(!Silent)
					{
						WaitForm.Hide();
						ConnectionAttempt.HideForm();
					}
				}
			}			
		}
		public void OnAbort()
		{
			m_Aborted=true;
		}
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
