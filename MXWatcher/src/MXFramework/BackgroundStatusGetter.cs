using System;
using System.Threading;
using MXMessageClasses;
using MXMessageClasses.DataPacks;


namespace MXFramework
{
	/// <summary>
	/// A class that is used strictly by the watcher to get background information from all the units
	/// </summary>
	public class BackgroundStatusGetter
	{
		public BackgroundStatusGetter()
		{
		}
		/// <summary>
		/// Function that runs through all the units in a collection for which they are enabled
		/// and gets their StatusDataPack
		/// </summary>
		/// <param name="UnitCollection"></param>
		/// 

		void UnitsForEach(MXUnitCollection UnitCollection)
		{
			try
			{
                // One request message is reused for every unit. Its DataPack is read right after
                // each successful send.
                StatusMXRequestMessage StatusMsg=new StatusMXRequestMessage();
				ReceiverMX1_2_RequestMessage TempReceiverMessage;
				byte [] OrigReceiverNum;
				int RedCount;
				
				foreach (MXUnit TempUnit in UnitCollection)
				{
					if(TempUnit.Enabled==true)
						lock (TempUnit)
					{
					if(TempUnit.Communicator.SendMXMessage(StatusMsg,true)==true)
					{
						
						{
						TempUnit.LoadFromStatusDataPack(StatusMsg.DataPack);
						// Receivers are queried again only when logging or redundancy asks for it
						// and the unit reports a new decoder line.
						if((MXWatcherConfigGetter.GetConfig().LogQPSK || TempUnit.QPSKRedundancy) && (TempUnit.NewDecoderLine()))
						{
							// Holds the indexes of QPSK receivers in collection order. Only the
							// first two are compared below.
							OrigReceiverNum=new byte[4];
							RedCount=0;
							for(int i=0;i<TempUnit.SaveToReceiverCollection().Count;i++)
							{
								if(TempUnit.SaveToReceiverCollection()[i] is MX1_2_ReceiverDataPack)
								{	 if((TempUnit.SaveToReceiverCollection()[i] as MX1_2_ReceiverDataPack).InputType==MX1_2_InputType.HW_INPUT_QPSK)
								{
									OrigReceiverNum[RedCount]=((byte)i);
									RedCount++;
									TempReceiverMessage=new ReceiverMX1_2_RequestMessage();
									TempReceiverMessage.DataPack=TempUnit.SaveToReceiverCollection()[i] as MX1_2_ReceiverDataPack;
									if(TempUnit.Communicator.SendMXMessage(TempReceiverMessage,true)==true)
									{
										TempUnit.LoadAndReplaceReceiverDataPack(TempReceiverMessage.DataPack);

									}
								}
								}
							}
							// Each decoder fed from the weaker of the first two QPSK inputs is
							// moved to the stronger one. When the S2N values are equal, every
							// decoder stays where it is.
							if(TempUnit.QPSKRedundancy && TempUnit.Decoders.Count>1 && RedCount>1)
							{
								for(int k =0; k<TempUnit.Decoders.Count;k++)
								{
									if((TempUnit.SaveToReceiverCollection()[OrigReceiverNum[0]] as MX1_2_ReceiverDataPack).Parameters.QpskGetParams.S2N>(TempUnit.SaveToReceiverCollection()[OrigReceiverNum[1]] as MX1_2_ReceiverDataPack).Parameters.QpskGetParams.S2N)
									{
										if((TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack).InputSrc==OrigReceiverNum[1])
										{
											(TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack).InputSrc=OrigReceiverNum[0];
											DecoderMX1_2_CommandMessage SendSwitch=new DecoderMX1_2_CommandMessage();
											SendSwitch.DataPack=TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack;
											// Local state is updated before the switch command is
											// sent. The command's result is not checked.
											TempUnit.LoadFromDecoderInfoDataPack(TempUnit.Decoders[k].DecoderInfo);
											TempUnit.Communicator.SendMXMessage(SendSwitch,true);	
										}
										
									}
									else
									if((TempUnit.SaveToReceiverCollection()[OrigReceiverNum[0]] as MX1_2_ReceiverDataPack).Parameters.QpskGetParams.S2N<(TempUnit.SaveToReceiverCollection()[OrigReceiverNum[1]] as MX1_2_ReceiverDataPack).Parameters.QpskGetParams.S2N)
									{
										if((TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack).InputSrc==OrigReceiverNum[0])
										{
											(TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack).InputSrc=OrigReceiverNum[1];
											DecoderMX1_2_CommandMessage SendSwitch=new DecoderMX1_2_CommandMessage();
											SendSwitch.DataPack=TempUnit.Decoders[k].DecoderInfo as MX1_2_DecoderInfoDataPack;
											TempUnit.LoadFromDecoderInfoDataPack(TempUnit.Decoders[k].DecoderInfo);
											TempUnit.Communicator.SendMXMessage(SendSwitch,true);	
										}
											
										
									}
								}

							}
							
						}
						}
							 
					}
					else
					{
						// A failed status request marks the unit as disconnected.
						TempUnit.UnitDisconnected();
					}
						System.Threading.Thread.Sleep(MXWatcherConfigGetter.GetConfig().TimeToUnitCheckStatus);
					}
				}
				
			}
			//A Collection within a collection found modified:
			//The next sweep polls the collection again
			catch (System.Exception)
			{
				// Units after the failure are polled again on the next sweep of GetStatusInternal.
				return;
			}
		}
		/// <summary>
		/// Calls the UnitsForEach method for every Group in a given Group
		/// </summary>
		/// <param name="GroupCollection"></param>
		void GroupsForEach(MXGroupCollection GroupCollection)
		{
			try
			{
				foreach (MXGroup TempGroup in GroupCollection)
					GetStatusRecursive(TempGroup);
			}
			//A Collection within a collection found modified:
			//Repeat until not modified
			catch 
			{
				GroupsForEach(GroupCollection);
			}
		}
		/// <summary>
		///  Gets the status from all the units in a given group. All the sub-groups of this group
		///  are also invoked.
		/// </summary>
		/// <param name="GetStatusGroup">Group to get status from</param>


		void GetStatusRecursive(MXGroup GetStatusGroup)
		{
			this.UnitsForEach(GetStatusGroup.UnitCollection);
			this.GroupsForEach(GetStatusGroup.GroupCollection);
		}
		
		/// <summary>
		/// The poll never ends, so it runs on a background thread that stops when the application
		/// exits.
		/// </summary>
		public void GetStatus()
		{
			ThreadStart ActualStatusGetter=new ThreadStart(GetStatusInternal);
			Thread StatusThread=new Thread(ActualStatusGetter);
			StatusThread.IsBackground=true;
			StatusThread.Start();
		}


		void GetStatusInternal()
		{
			
			while(true)
			{
				GetStatusRecursive(MXWatcher.MXWatcherGroups.Groups);
				// This 500 ms pause comes between full sweeps, in addition to the pause after each
				// unit.
				System.Threading.Thread.Sleep(500);
			}
		}
	}
}
