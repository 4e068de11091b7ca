using System;
using System.Collections;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;

namespace MXWatcher
{
    /// <summary>
    /// Represents an MXTimer, and encapsulates timers (events thrown on every interval) with special role used for MX1/2 units - tthat fetches services on every interval.
    /// </summary>
    public class MXTimer
    {
        /// <summary>
        /// Indicates whether the timer is interval or hour fix.
        /// </summary>
        public bool IsInterval;
        /// <summary>
        /// The timer interval.
        /// </summary>
        public int DelayTime;
        /// <summary>
        ///  The unit to which the timer belongs.
        /// </summary>
		public MXUnit Unit;
        /// <summary>
        /// The decoder (0,1) which will be maintained by the timer.
        /// </summary>
		public int DecoderID;
        /// <summary>
        /// A pointer to the actual .NET framework mulithreaded object.
        /// </summary>
		System.Threading.Timer ChannelTimer;
        /// <summary>
        /// Used only in a timing event to fetch services one after the other.
        /// </summary>
		int ServiceIndex = 0;

		DecoderMX1_2_CommandMessage DcdCmd;

		MXServiceCollection m_ServiceCollection;
        // For hour fix
		HourTimerServicesCollection m_HourTimerServicesCollection;
        /// <summary>
        /// The services with the hour and minute at which each is chosen, for an hour fixed timer.
        /// </summary>
		public HourTimerServicesCollection HourTimerServicesList
		{
			get { return m_HourTimerServicesCollection; }
		}
		private object locker = new object();
        /// <summary>
        /// Counts how many services in list has no video codec so we can stop trying and looping.
        /// </summary>
		int NonVideoServicesCount = 0;
        /// <summary>
        /// Construct an interval based timer for an MX1/2 unit fetching through it all services in list every interval.
        /// </summary>
        /// <param name="m_Unit">The unit for which it is built.</param>
        /// <param name="MsTime">Interval in mili seconds.</param>
        /// <param name="m_DecoderID">The decoder to maintain.</param>
        /// <param name="ServiceCollection">The list of services to iterate.</param>
		public MXTimer(MXUnit m_Unit, int MsTime, int m_DecoderID, MXServiceCollection ServiceCollection)
		{
			DelayTime = MsTime;
			Unit = m_Unit;
			DecoderID = m_DecoderID;
			m_ServiceCollection = ServiceCollection;
			IsInterval = true;
			// Due time 0 makes the first tick run at once on a thread-pool thread, then every
			// MsTime milliseconds; each tick tries one service.
			ChannelTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ChannelTimer_Tick), null, 0, MsTime);
		}
        /// <summary>
        /// Construct an hour fixed based timer.
        /// </summary>
        /// <param name="m_Unit">The unit for which it is built.</param>
        /// <param name="m_DecoderID">The decoder to maintain.</param>
        /// <param name="ServicesCollection">The services with the hour and minute at which each is chosen.</param>
		public MXTimer(MXUnit m_Unit, int m_DecoderID, HourTimerServicesCollection ServicesCollection)
		{
			Unit = m_Unit;
			DecoderID = m_DecoderID;
			m_HourTimerServicesCollection = ServicesCollection;
			DelayTime = 5000;
			IsInterval = false;
			// Polls every 20 seconds, so each hour and minute pair is matched on up to three
			// ticks; the check against the current service stops a repeat command within that
			// minute.
			ChannelTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ChannelTimerNonInterval_Tick), null, 0, 20000);
		}
        /// <summary>
        /// Make the timer stop.
        /// </summary>
		public void StopTimer()
		{
			// Passing -1 for both due time and period disables the timer without disposing it; a
			// tick already running still finishes.
			ChannelTimer.Change(-1, -1);
		}
        /// <summary>
        /// the hour-fix based timer event.
        /// </summary>
        /// <param name="state"></param>
		private void ChannelTimerNonInterval_Tick(System.Object state)
		{
			// The lock keeps ticks from overlapping, since a slow send can outlast the 20 second
			// period.
			System.Threading.Monitor.Enter(locker);
			try
			{
				foreach (HourTimerServices hts in m_HourTimerServicesCollection)
				{
                    // Hour and minute are read from separate DateTime.Now calls, so a tick at a
                    // minute boundary can compare against two different times.
                    if (((hts.Hour == System.DateTime.Now.Hour && hts.Minute == System.DateTime.Now.Minute) && ((long)(Unit.Decoders[DecoderID].DecoderInfo as MX1_2_DecoderInfoDataPack).ServiceId) != hts.ServiceID))
                    {

                        DcdCmd = new DecoderMX1_2_CommandMessage();
                        if (!Unit.Connecting)
                        {
                            // The command carries the decoder's current info pack with only the
                            // service id changed, so the other decoder settings are sent back as
                            // they stand.
                            DcdCmd.DataPack = Unit.Decoders[DecoderID].DecoderInfo as MX1_2_DecoderInfoDataPack;
                            DcdCmd.DataPack.ServiceId = (uint)hts.ServiceID;
                            Unit.Communicator.SendMXMessage(DcdCmd, true);
                        }
                    }
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(locker);
			}
		}
        /// <summary>
        /// The interval based timer event.
        /// </summary>
        /// <param name="state">Passed on when trying the next service.</param>
		private void ChannelTimer_Tick(System.Object state)
		{
			ElementMX1_2_RequestMessage ElmtRequest;
			// The same lock is taken again by the recursive call below; Monitor is reentrant for
			// the owning thread, so this does not deadlock.
			System.Threading.Monitor.Enter(locker);
			try
			{
				// Busy-waits while the unit reconnects, holding the lock, so later ticks queue
				// behind this one.
				while (Unit.Connecting)
				{
				}

				if (m_ServiceCollection == null)
					return;

				if (!Unit.Connecting)
				{
					if (ServiceIndex < m_ServiceCollection.Count)
					{
						ElmtRequest = new ElementMX1_2_RequestMessage();
						ElmtRequest.DataPack.ServiceID = (int)m_ServiceCollection[ServiceIndex].ServiceID;
						// Decoder number sent is 7 plus the decoder id, so decoder 0 is 7 and
						// decoder 1 is 8.
						ElmtRequest.DataPack.DecoderNumber = 7 + DecoderID;

                        // all services has no video - stop
                        if (NonVideoServicesCount == m_ServiceCollection.Count)
                            return;
						// When this send fails the index is not advanced, so the same service is
						// tried again on the next tick.
						if (Unit.Communicator.SendMXMessage(ElmtRequest , true))
						{
							if (ElmtRequest.DataPack.Elements.GetAllVideoElements().Count > 0)
							{
                                // A service with video resets the count, so the stop rule needs
                                // every service in the list to fail in a row.
                                NonVideoServicesCount = 0;

								DcdCmd = new DecoderMX1_2_CommandMessage();
								if (!Unit.Connecting)
								{
									DcdCmd.DataPack = Unit.Decoders[DecoderID].DecoderInfo as MX1_2_DecoderInfoDataPack;

									DcdCmd.DataPack.ServiceId = m_ServiceCollection[ServiceIndex].ServiceID;
								}

								Unit.Communicator.SendMXMessage(DcdCmd , true);

								// Moving on after a switch means each tick shows the next service
								// with video in list order.
								ServiceIndex++;
							}
							else
							{
								// lets try the next
								ServiceIndex++;
                                NonVideoServicesCount++;
								// Tries the next service within this same tick instead of waiting
								// a full interval; recursion depth is bounded by the list length,
								// because NonVideoServicesCount reaches Count and returns.
								ChannelTimer_Tick(state); // Recurse

							}
						}

					}

				}
				// Wraps the index so the list is cycled; the recursive call may already have reset
				// it, which this check leaves unchanged.
				if (ServiceIndex == m_ServiceCollection.Count) // Next time a new service is chosen, start from beginning
					ServiceIndex = 0;
				return;
			}
			finally
			{
				System.Threading.Monitor.Exit(locker);
			}

		}
	}

    /// <summary>
    /// Represents a list of MX timers, each one represents a decoder on an MX1-2 unit.
    /// </summary>
	public class MXTimerCollection : IEnumerable
	{
		private ArrayList m_TimerList ;

		public MXTimerCollection()
		{
			m_TimerList = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return m_TimerList.GetEnumerator();
		}

		public MXTimer this[int index]  
		{
			get  
			{
				return ( MXTimer ) m_TimerList[index];
			}
		}

		public void AddTimer(MXTimer NewTimer)
		{
			// Iterates a copy because RemoveTimer changes the list; replacing an earlier timer for
			// the same unit and decoder keeps at most one per decoder.
			foreach (MXTimer tmr in new ArrayList(m_TimerList))
			{
				if ((NewTimer.Unit == tmr.Unit) && (NewTimer.DecoderID == tmr.DecoderID))
				{
					// The old timer is stopped before it is removed from the list, so its callback
					// no longer fires.
					tmr.StopTimer();
					RemoveTimer(tmr);
				}
			}
			m_TimerList.Add(NewTimer);
		}

		public void RemoveTimerAt(int TimerIndexToRemove)
		{
			m_TimerList.RemoveAt(TimerIndexToRemove);
		}
	
		public int Count 
		{
			get 
			{
				return m_TimerList.Count;
			}
		}

		public void RemoveTimer(MXTimer TimerToRemove)
		{
			// Removing at i shifts later items down and the loop then skips the item that moved
			// into i; only one matching instance is expected.
			for (int i = 0; i < this.Count; i ++)
				if (m_TimerList[i] == TimerToRemove)
					RemoveTimerAt(i);
		}

		public void ClearTimersList()
		{
			m_TimerList.Clear();
		}
	}

    /// <summary>
    /// A structure that keeps strat-time and service serivce id.
    /// </summary>
	public class HourTimerServices
	{
		/// <summary>
		/// Hour and Minute are compared with DateTime.Now, so Hour is 0 to 23 in local time.
		/// </summary>
		public int ServiceID;
		public int Hour;
        public int Minute;

        public HourTimerServices()
        {

        }

		public HourTimerServices(int NServiceID, int NHour, int NMinute)
		{
			ServiceID = NServiceID;
			Hour = NHour;
			Minute = NMinute;
		}
	}

    /// <summary>
    /// A list of timer structures.
    /// </summary>
	public class HourTimerServicesCollection : IEnumerable
	{
		private ArrayList m_HourTimerServicesList;

		public HourTimerServicesCollection()
		{
			m_HourTimerServicesList = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return m_HourTimerServicesList.GetEnumerator();
		}

		public HourTimerServices this[int index]  
		{
			get  
			{
				return ( HourTimerServices ) m_HourTimerServicesList[index];
			}
		}

		public void AddHourTimerServices(HourTimerServices NewHourTimerServices)
		{
			m_HourTimerServicesList.Add(NewHourTimerServices);
		}

		public void RemoveHourTimerServicesAt(int HourTimerServicesIndexToRemove)
		{
			m_HourTimerServicesList.RemoveAt(HourTimerServicesIndexToRemove);
		}
	
		public int Count 
		{
			get 
			{
				return m_HourTimerServicesList.Count;
			}
		}

		public void RemoveHourTimerServices(HourTimerServices HourTimerServicesToRemove)
		{
			for (int i = 0; i < this.Count; i ++)
				if (m_HourTimerServicesList[i] == HourTimerServicesToRemove)
					RemoveHourTimerServicesAt(i);
		}

		public void ClearHourTimerServicessList()
		{
			m_HourTimerServicesList.Clear();
		}
	}

    /// <summary>
    /// Encapsulates a timers collections.
    /// </summary>
	public class MXChannelTimer
	{
		/// <summary>
		/// One static collection shared by all units and decoders.
		/// </summary>
		public static MXTimerCollection TimerCollection = new MXTimerCollection();
		public MXChannelTimer(){}
	}
}
