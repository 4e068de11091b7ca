/*
 * Keeps a static list of primary/backup unit pairs and moves configuration between units when a
 * primary fails or recovers. InitRedundancy must run first: it creates the redundancy XML file if
 * it is missing, loads the pairs into RedundantCollection and reads the stabilization threshold.
 * RedundancyCheck then walks a group and its subgroups. A unit that has failed for the threshold
 * can hand its configuration to a healthy backup, which first saves its own configuration to
 * "<backup IP>.xml". A unit that has been stable for the threshold gets that backup restored from
 * that file. RemoveAllRelated drops every pair that mentions a given IP.
 */
using System;
using System.IO;
using BasicDataNode;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
    public class MXRedundancyManager
    {
        /// <summary>
        /// Key of the sub item in the redundancy file that holds the threshold; when it is missing,
        /// InitRedundancy falls back to 5.
        /// </summary>
        const string KStabilizationFactor = "Stabilization Factor";
        /// <summary>
        /// Threshold compared with a unit's UnStableCount before a takeover and with its
        /// StableCount before a restore; with the value 5, a unit whose UnStableCount is 4 is left
        /// alone and one at 5 can be replaced.
        /// </summary>
        public static byte StabilizationFactor;
        /// <summary>
        /// Shared by all three methods and null until InitRedundancy assigns it, so
        /// RemoveAllRelated and RedundancyCheck depend on InitRedundancy having run first.
        /// </summary>
        public static MXRedundantCollection RedundantCollection;

        #region Redundancy Functions

        /// <summary>
        /// Load the redundancy info from xml
        /// </summary>
        public static void InitRedundancy()
        {
            IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
            // A new collection object replaces any earlier one, so after this call the pairs are
            // exactly what the file holds.
            RedundantCollection = new MXRedundantCollection();
            FileInfo myFileInfo = new FileInfo(config.RedundancyFileName);
            // On first run the file is created from the empty collection so that the
            // DataNodeFolder below has a file to read.
            if (!myFileInfo.Exists) RedundantCollection.SaveToDataNode().SaveToXMLFile(config.RedundancyFileName);
            DataNodeFolder RedundantFolder = new DataNodeFolder(config.RedundancyFileName);
            RedundantCollection.LoadFromDataNode(RedundantFolder);
            // Convert.ToByte throws when the stored value can't be read as a byte, for example
            // 300; an absent key gives the default of 5.
            if (RedundantFolder.GetValueOfSubItem(KStabilizationFactor) != null) StabilizationFactor = Convert.ToByte(RedundantFolder.GetValueOfSubItem(KStabilizationFactor));
            else StabilizationFactor = 5;
        }

        /// <summary>
        /// Remove all the redundancy connection of the IP
        /// </summary>
        /// <param name="IP">The IP in check</param>
        public static void RemoveAllRelated(String IP)
        {
            // Walks from the end so that RemoveRedundantAt shifting later entries down does not
            // skip one: with matches at indexes 2 and 3, index 3 goes first and index 2 is still
            // where it was.
            for (int i = MXRedundancyManager.RedundantCollection.Count - 1; i >= 0; i--)
                if (MXRedundancyManager.RedundantCollection[i].OrigIP == IP || MXRedundancyManager.RedundantCollection[i].RedunIP == IP)
                    MXRedundancyManager.RedundantCollection.RemoveRedundantAt(i);
        }

        /// <summary>
        /// Runs the failover rules for every unit of CheckGroup, then recurses into each subgroup
        /// depth first. Each unit falls into one of three cases by its status pack: no pack (no
        /// connection), alarm present, or OK. The backup for a pair is looked up by the pair's
        /// RedunIP in CheckGroup.UnitCollection only.
        /// </summary>
        public static void RedundancyCheck(MXGroup CheckGroup)
        {
            MXRedundant LoopRedundant;
            MXUnit RedundantUnit;


            for (int j = 0; j < CheckGroup.UnitCollection.Count; j++)
            {
                MXUnit CurrUnit = (CheckGroup.UnitCollection[j]);
                if (CurrUnit.SaveToStatusDataPack() == null)  //no connection to card
                {
                    // A takeover needs the unit to be marked Connected and its UnStableCount to
                    // have reached StabilizationFactor; otherwise nothing happens for this unit on
                    // this pass.
                    if (CurrUnit.Connected)
                        if (CurrUnit.UnStableCount >= MXRedundancyManager.StabilizationFactor)
                        {
                            foreach (Object rObj in MXRedundancyManager.RedundantCollection)
                            {
                                LoopRedundant = (MXRedundant)rObj;
                                // Only pairs whose primary is this unit are considered. They are
                                // tried in collection order, and the first one that completes a
                                // takeover ends the loop through break.
                                if (LoopRedundant.OrigIP == CurrUnit.IP)
                                {
                                    RedundantUnit = CheckGroup.UnitCollection.GetUnitByIP(LoopRedundant.RedunIP);
                                    // In this no-connection case the backup must be Connected,
                                    // report a status pack and have no alarm.
                                    if (RedundantUnit != null && RedundantUnit.Connected)
                                    {
                                        if (RedundantUnit.SaveToStatusDataPack() != null)
                                            if (RedundantUnit.SaveToStatusDataPack().AlarmPresent == false)
                                            {
                                                // A backup already standing in for another unit
                                                // moves over only if the pair it now serves has a
                                                // larger Priority than this pair, so the smaller
                                                // value wins. A backup serving a pair with Priority
                                                // 3 switches to a failed primary whose pair has
                                                // Priority 1, but not to one with 3 or 5.
                                                if (RedundantUnit.Replacing)
                                                {
                                                    if (MXRedundancyManager.RedundantCollection.GetRedundantByRedunIP(RedundantUnit.ReplacingIP, RedundantUnit.IP).Priority > LoopRedundant.Priority)
                                                    {
                                                        // A pair whose backup is the failed unit itself,
                                                        // with more than one decoder, is handled inside the
                                                        // unit by copying decoder 0's info onto decoder 1.
                                                        // No Replacing flags are set and no break follows,
                                                        // so the loop goes on to later pairs.
                                                        if (RedundantUnit.IP == CurrUnit.IP && CurrUnit.Decoders.Count > 1)
                                                        {
                                                            RedundantUnit.Decoders[1].DecoderInfo = RedundantUnit.Decoders[0].DecoderInfo;
                                                            RedundantUnit.SetAllUnitDataPacksSilent();
                                                        }
                                                        else
                                                        {
                                                            // The backup's own configuration was saved to "<its
                                                            // IP>.xml" when it first took over, so it is not saved
                                                            // again here.
                                                            RedundantUnit.LoadConfigurationFromDataNode(CurrUnit.SaveConfigurationToDataNode(CurrUnit.IP + ".xml"), RedundantUnit.IP + ".xml");
                                                            RedundantUnit.SetAllUnitDataPacksSilent();
                                                            // Replacing and ReplacingIP let the recovery branch
                                                            // find this backup when the same primary comes back,
                                                            // and let the priority test above look up the pair
                                                            // being served.
                                                            RedundantUnit.Replacing = true;
                                                            RedundantUnit.ReplacingIP = CurrUnit.IP;
                                                            CurrUnit.Replaced = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (RedundantUnit.IP == CurrUnit.IP && CurrUnit.Decoders.Count > 1)
                                                    {
                                                        RedundantUnit.Decoders[1].DecoderInfo = RedundantUnit.Decoders[0].DecoderInfo;
                                                        RedundantUnit.SetAllUnitDataPacksSilent();
                                                    }
                                                    else
                                                    {
                                                        // On a first takeover the backup's own configuration
                                                        // is written to "<backup IP>.xml" before being
                                                        // overwritten; this is the file the recovery branch
                                                        // reloads. The failed unit's configuration is then
                                                        // loaded into the backup.
                                                        RedundantUnit.SaveConfigurationToDataNode(RedundantUnit.IP + ".xml").SaveToXMLFile(RedundantUnit.IP + ".xml");
                                                        RedundantUnit.LoadConfigurationFromDataNode(CurrUnit.SaveConfigurationToDataNode(CurrUnit.IP + ".xml"), RedundantUnit.IP + ".xml");
                                                        RedundantUnit.SetAllUnitDataPacksSilent();
                                                        RedundantUnit.Replacing = true;
                                                        RedundantUnit.ReplacingIP = CurrUnit.IP;
                                                        CurrUnit.Replaced = true;
                                                        break;
                                                    }
                                                }
                                            }
                                    }
                                }
                            }
                        }
                }
                else if (CurrUnit.SaveToStatusDataPack().AlarmPresent == true)
                {
                    // The alarm case uses the same Connected test and threshold as the
                    // no-connection case.
                    if (CurrUnit.Connected)
                        if (CurrUnit.UnStableCount >= MXRedundancyManager.StabilizationFactor)
                        {
                            foreach (Object rObj in MXRedundancyManager.RedundantCollection)
                            {
                                LoopRedundant = (MXRedundant)rObj;
                                if (LoopRedundant.OrigIP == CurrUnit.IP)
                                {
                                    RedundantUnit = CheckGroup.UnitCollection.GetUnitByIP(LoopRedundant.RedunIP);
                                    // Unlike the no-connection case, the backup's Connected flag
                                    // is not tested. An alarmed backup is still accepted when it
                                    // is the failed unit itself, which lets such a pair reach the
                                    // decoder copy below.
                                    if (RedundantUnit != null)
                                        if (RedundantUnit.SaveToStatusDataPack() != null)
                                            if (RedundantUnit.SaveToStatusDataPack().AlarmPresent == false || (RedundantUnit.SaveToStatusDataPack().AlarmPresent == true && RedundantUnit.IP == CurrUnit.IP))
                                            {
                                                // Same priority rule and the same actions as in the
                                                // no-connection case above.
                                                if (RedundantUnit.Replacing)
                                                {
                                                    if (MXRedundancyManager.RedundantCollection.GetRedundantByRedunIP(RedundantUnit.ReplacingIP, RedundantUnit.IP).Priority > LoopRedundant.Priority)
                                                    {
                                                        if (RedundantUnit.IP == CurrUnit.IP && CurrUnit.Decoders.Count > 1)
                                                        {
                                                            RedundantUnit.Decoders[1].DecoderInfo = RedundantUnit.Decoders[0].DecoderInfo;
                                                            RedundantUnit.SetAllUnitDataPacksSilent();
                                                        }
                                                        else
                                                        {
                                                            RedundantUnit.LoadConfigurationFromDataNode(CurrUnit.SaveConfigurationToDataNode(CurrUnit.IP + ".xml"), RedundantUnit.IP + ".xml");
                                                            RedundantUnit.SetAllUnitDataPacksSilent();
                                                            RedundantUnit.Replacing = true;
                                                            RedundantUnit.ReplacingIP = CurrUnit.IP;
                                                            CurrUnit.Replaced = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (RedundantUnit.IP == CurrUnit.IP && CurrUnit.Decoders.Count > 1)
                                                    {
                                                        RedundantUnit.Decoders[1].DecoderInfo = RedundantUnit.Decoders[0].DecoderInfo;
                                                        RedundantUnit.SetAllUnitDataPacksSilent();
                                                    }
                                                    else
                                                    {
                                                        RedundantUnit.SaveConfigurationToDataNode(RedundantUnit.IP + ".xml").SaveToXMLFile(RedundantUnit.IP + ".xml");
                                                        RedundantUnit.LoadConfigurationFromDataNode(CurrUnit.SaveConfigurationToDataNode(CurrUnit.IP + ".xml"), RedundantUnit.IP + ".xml");
                                                        RedundantUnit.SetAllUnitDataPacksSilent();
                                                        RedundantUnit.Replacing = true;
                                                        RedundantUnit.ReplacingIP = CurrUnit.IP;
                                                        CurrUnit.Replaced = true;
                                                        break;
                                                    }
                                                }
                                            }
                                }
                            }
                        }
                }
                else //there is ok status
                {
                    // Recovery needs StableCount to reach StabilizationFactor; Connected is not
                    // tested here.
                    if (CurrUnit.StableCount >= MXRedundancyManager.StabilizationFactor)
                    {
                        foreach (Object rObj in MXRedundancyManager.RedundantCollection)
                        {
                            LoopRedundant = (MXRedundant)rObj;
                            if (LoopRedundant.OrigIP == CurrUnit.IP)
                            {
                                RedundantUnit = CheckGroup.UnitCollection.GetUnitByIP(LoopRedundant.RedunIP);
                                // Only the backup whose ReplacingIP names this unit is restored; a
                                // backup serving a different primary is left as it is.
                                if (RedundantUnit != null && RedundantUnit.ReplacingIP == CurrUnit.IP)
                                {
                                    // Reloads the configuration saved before takeover. Replacing,
                                    // ReplacingIP and Replaced are reset here.
                                    RedundantUnit.LoadConfigurationFromDataNode(new DataNodeFolder(RedundantUnit.IP + ".xml"), RedundantUnit.IP + ".xml");
                                    RedundantUnit.SetAllUnitDataPacksSilent();
                                    RedundantUnit.Replacing = false;
                                    RedundantUnit.ReplacingIP = String.Empty;
                                    CurrUnit.Replaced = false;
                                }
                            }
                        }
                    }
                }
            }
            //Now do the same test for the subgroups
            foreach (MXGroup CurrGroup in CheckGroup.GroupCollection)
                MXRedundancyManager.RedundancyCheck(CurrGroup);
        }

        #endregion
    }
}
