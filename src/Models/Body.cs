namespace Void_Buddy.Models
{
    /// <summary>
    /// One scanned star or planet as Buddy reads it from a Scan entry; numbers that are missing
    /// from the entry stay -1.
    /// </summary>
    public class Body
    {
        public string StarSystem { get; set; } = string.Empty;
        public long SystemAddress { get; set; }
        public string Name { get; set; } = string.Empty;
        public int ID { get; set; }
        public double DistanceFromArrivalLS { get; set; }
        public string SubClass { get; set; } = string.Empty;
        public string Atmosphere { get; set; } = string.Empty;
        public string AtmosphereType { get; set; } = string.Empty;
        public string AtmosphereComposition { get; set; } = string.Empty;
        public double SurfaceGravity { get; set; }
        public double SurfaceTemperature { get; set; }
        public bool Landable { get; set; }
        public bool WasDiscovered { get; set; }
        public bool WasMapped { get; set; }
        public bool WasFootFalled { get; set; }
        public bool IsStar { get; set; }
        public bool IsPlanet { get; set; }
        public ClassTypes Class { get; set; }

        /// <summary>
        /// Copied from the matching row of Data.BodyParameters, which Scan.CalculateBodyValues
        /// looks up again by this string.
        /// </summary>
        public string ClassString { get; set; } = string.Empty;
        public string ClassDisplayString { get; set; } = string.Empty;

        /// <summary>
        /// Solar masses for a star, Earth masses for a planet.
        /// </summary>
        public double Mass { get; set; }
        public TerraformStates TerraformState { get; set; }
        public ReserveLevels ReserveLevel { get; set; }

        /// <summary>
        /// The numbers are the class ids of Resources/BodyParameters.csv, so members are only
        /// ever added at the end.
        /// </summary>
        public enum ClassTypes
        {
            Default,
            Other,
            Star_O,
            Star_B,
            Star_A,
            Star_F,
            Star_G,
            Star_K,
            Star_M,
            Star_L,
            Star_T,
            Star_Y,
            Star_Proto,
            Star_Carbon,
            Star_WolfRayet,
            Star_WhiteDrawf,
            Star_NonSequence,
            Planet_AmmoniaWorld,
            Planet_EarthlikeWorld,
            Planet_WaterWorld,
            Planet_WaterWorld_Terraformable,
            Planet_HighMetalContentBody,
            Planet_HighMetalContentBody_Terraformable,
            Planet_IcyBody,
            Planet_MetalRichBody,
            Planet_RockyBody,
            Planet_RockyBodyTerraformable,
            Planet_RockyIceBody,
            Planet_Class1GasGiant,
            Planet_Class2GasGiant,
            Planet_Class3GasGiant,
            Planet_Class4GasGiant,
            Planet_Class5GasGiant,
            Planet_GasGiantAmmoniaLife,
            Planet_GasGiantWaterLife,
            Planet_HeliumRichGasGiant,
            Planet_WaterGiant,
        }

        /// <summary>
        /// Parsed case-insensitively from the entry's terraformstate; an unknown or missing value
        /// becomes Default.
        /// </summary>
        public enum TerraformStates
        {
            Default,
            Terraformable,
            Terraforming,
            Terraformed,
        }

        /// <summary>
        /// Parsed case-insensitively from the entry's reservelevel; an unknown or missing value
        /// becomes Default.
        /// </summary>
        public enum ReserveLevels
        {
            Default,
            PristineResources,
            MajorResources,
            CommonResources,
            LowResources,
            DepletedResources,
        }
    }
}
