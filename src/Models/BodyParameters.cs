/*
 * Bundles a body class, its two strings, base and terraform values, and a landability flag.
 */
using static Void_Buddy.Models.Body;

namespace Void_Buddy.Models {
    public struct BodyParameters {
        public ClassTypes Class;
        public string ClassString;

        public string ClassDisplayString;

        public int BaseValue;
        public int TerraformValue;

        public bool Landable;
    }
}
