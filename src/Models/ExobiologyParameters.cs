/*
 * Bundles a species value with its two strings and one integer value.
 */
using static Void_Buddy.Models.Exobiology;

namespace Void_Buddy.Models {
    public struct ExobiologyParameters {
        public SpeciesTypes Species;
        public string SpeciesString;

        public string SpeciesDisplayString;

        public int Value;
    }
}
