/*
 * Holds running per-class scan statistics that are saved to disk. The constructor seeds one record
 * per ClassTypes value. When a saved file is loaded, the deserializer replaces that seeded list
 * with the stored one. HandleScanEvent updates the totals and then saves the whole journal after
 * every scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Void_Buddy.Models;

namespace Void_Buddy.Internals
{
    public class Journal
    {
        [JsonPropertyName("TotalScanCount")]
        public int TotalScanCount { get; set; }

        [JsonPropertyName("BodyRecords")]
        public List<Journal_BodyRecord> BodyRecords { get; set; } = new List<Journal_BodyRecord>();

        public Journal()
        {
            TotalScanCount = 0;
            foreach (Body.ClassTypes classType in Enum.GetValues(typeof(Body.ClassTypes)))
                BodyRecords.Add(new Journal_BodyRecord() { BodyClass = classType });
        }

        public void HandleScanEvent(Scan _scan)
        {
            TotalScanCount++;
            Body.ClassTypes classType = _scan.Body.Class;

            Journal_BodyRecord? baseClassRecord = BodyRecords.FirstOrDefault(x => x.BodyClass == classType);

            // A class with no record, as in a file saved before that enum value existed, still
            // counts toward TotalScanCount but gets no statistics.
            if (baseClassRecord != null)
            {
                baseClassRecord.ScanCount++;

                // This is an incremental mean, so no sum is stored. With an average of 2 and a new
                // count of 3, a mass of 5 gives 2 + (5 − 2) / 3 = 3.
                baseClassRecord.MassAvg = baseClassRecord.MassAvg + ((_scan.Body.Mass - baseClassRecord.MassAvg) / baseClassRecord.ScanCount);

                // MassMin starts at double.MaxValue and MassMax at 0, so the first scan of a class
                // with positive mass sets both bounds and both names.
                if (_scan.Body.Mass < baseClassRecord.MassMin)
                {
                    baseClassRecord.MassMin = _scan.Body.Mass;
                    baseClassRecord.MassMinBodyName = _scan.Body.Name;
                }

                if (_scan.Body.Mass > baseClassRecord.MassMax)
                {
                    baseClassRecord.MassMax = _scan.Body.Mass;
                    baseClassRecord.MassMaxBodyName = _scan.Body.Name;
                }
            }

            FileUtility.WriteJournalFile(this);
        }
    }
}
