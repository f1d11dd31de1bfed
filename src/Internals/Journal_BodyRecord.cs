/*
 * Holds the mass statistics for one body class, kept up to date by Journal.HandleScanEvent.
 */
using Void_Buddy.Models;

namespace Void_Buddy.Internals
{
    public class Journal_BodyRecord
    {
        public Body.ClassTypes BodyClass { get; set; }

        public int ScanCount { get; set; }

        public double MassAvg { get; set; }

        public double MassMax { get; set; }
        /// <summary>
        /// The large start value ensures the first scanned mass becomes the minimum.
        /// </summary>
        public double MassMin { get; set; } = double.MaxValue;

        public string MassMinBodyName { get; set; } = string.Empty;
        public string MassMaxBodyName { get; set; } = string.Empty;
    }
}
