namespace Void_Buddy.Models
{
    /// <summary>
    /// The species of an organic scan, taken from its row of Data.ExobiologyParameters.
    /// </summary>
    public class Exobiology
    {
        public string Name { get; set; } = string.Empty;
        public int Value { get; set; }
        public SpeciesTypes Species { get; set; }

        /// <summary>
        /// The numbers are the species ids of Resources/ExobiologyParameters.csv, one a genus, so
        /// members are only ever added at the end.
        /// </summary>
        public enum SpeciesTypes
        {
            Default,
            Other,
            Aleoids,
            AmphoraPlants,
            Anemone,
            Bacterial,
            BarkMounds,
            Barnacles,
            BrainTree,
            Cactoid,
            Clypeus,
            Conchas,
            CrystallineShard,
            Electricae,
            Fonticulus,
            Fumerolas,
            Fungoids,
            Frutexa,
            Osseus,
            Recepta,
            Shrubs,
            SinuousTubers,
            Stratum,
            Tubus,
            Tussocks,
        }
    }
}
