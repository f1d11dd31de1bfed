using System;
using System.Linq;
using Void_Buddy.Internals;

namespace Void_Buddy.Models
{
    /// <summary>
    /// One Scan entry of the journal; its values stay 0 until CalculateBodyValues runs.
    /// </summary>
    public class Scan
    {
        public DateTimeOffset Timestamp { get; set; }
        public Body Body { get; set; } = new();
        public ScanTypes ScanType { get; set; }

        /// <summary>
        /// Whole credits for the body once it is scanned (FSS), and once it is also mapped with a
        /// detailed surface scan (FSS and DSS).
        /// </summary>
        public int Value_FSS { get; set; }
        public int Value_FSS_DSS { get; set; }

        /// <summary>
        /// Parsed case-insensitively from the entry's scantype; an unknown or missing value becomes
        /// Default.
        /// </summary>
        public enum ScanTypes
        {
            Default,
            AutoScan,
            Basic,
            Detailed,
            NavBeacon,
            NavBeaconDetail,
        }

        /// <summary>
        /// The row is found by the class string Buddy copied from it, since several class strings
        /// share one class. A body with no row is worth 0.
        /// </summary>
        public void CalculateBodyValues()
        {
            BodyParameters? _bodyParameters = Data.BodyParameters.Where(x => x.ClassString == Body.ClassString).Select(x => (BodyParameters?)x).FirstOrDefault();
            if (_bodyParameters == null)
            {
                Value_FSS = 0;
                Value_FSS_DSS = 0;
                return;
            }

            Value_FSS = _bodyParameters.Value.BaseValue;
            if (Body.TerraformState == Body.TerraformStates.Terraformable)
            {
                Value_FSS += _bodyParameters.Value.TerraformValue;
            }

            // Only planets can be mapped, and mapping pays about three and a third times the
            // scan value; a star is worth its scan value alone.
            Value_FSS_DSS = Body.IsPlanet ? Value_FSS * 10 / 3 : Value_FSS;
        }
    }
}
