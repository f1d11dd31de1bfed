/*
 * Model for one organic scan step read from the journal. It holds the entry's identifying strings,
 * its body and system references, and any exobiology value data attached by the scan handler.
 */
using System;
using static Void_Buddy.Models.Scan;

namespace Void_Buddy.Models
{
    public class ScanOrganic
    {
        public string Event { get; set; } = "ScanOrganic";
        public DateTimeOffset Timestamp { get; set; }
        public string Genus { get; set; } = string.Empty;
        public string GenusLocalized { get; set; } = string.Empty;
        public string Species { get; set; } = string.Empty;
        public string SpeciesLocalized { get; set; } = string.Empty;
        public string Variant { get; set; } = string.Empty;
        public string VariantLocalized { get; set; } = string.Empty;
        public bool WasLogged { get; set; }
        public string SystemAddress { get; set; } = string.Empty;
        public long BodyID { get; set; }
        /// <summary>
        /// Inside this class, ScanTypes names the nested enum below, not the one imported from
        /// Scan.
        /// </summary>
        public ScanTypes ScanType { get; set; }
        public Exobiology Exobiology { get; set; }

        public enum ScanTypes
        {
            Default,
            Log,
            Sample,
            Analyse,
        }
    }
}
