/*
 * Holds lookup tables shared across the program: body and exobiology parameter lists loaded from
 * files, and maps from body class and species type to image resource paths. The parameter lists
 * are static but are filled by the instance constructor, so they stay null until a Data object is
 * created. Buddy's scan handlers search them and so depend on that having happened first. The
 * image maps are set up with the class itself and need no construction.
 */
using System.Collections.Generic;
using System.Text.Json;

using Void_Buddy.Models;
using static Void_Buddy.Models.Body;
using static Void_Buddy.Models.Exobiology;

namespace Void_Buddy.Internals
{
    public class Data
    {
        /// <summary>
        /// Searched by lowercased ClassString to classify stars and planets from scan entries.
        /// </summary>
        public static List<BodyParameters> BodyParameters { get; private set; }
        /// <summary>
        /// Searched by exact SpeciesString to attach species and value data to organic scans.
        /// </summary>
        public static List<ExobiologyParameters> ExobiologyParameters { get; private set; }

        /// <summary>
        /// Each new instance rereads both files and replaces the static lists, so every part of the
        /// program sees the latest load.
        /// </summary>
        public Data()
        {
            BodyParameters = FileUtility.ReadBodyParametersFile();
            ExobiologyParameters = FileUtility.ReadExobiologyParametersFile();
        }

        /// <summary>
        /// Each listed ClassTypes member maps to one of five images: a placeholder for Default and
        /// Other, one image shared by every star class, and separate images for the earth-like, the
        /// rocky or icy, and the gas giant planet groups. Ammonia worlds and water worlds use the
        /// earth-like image, and water giants use the gas giant one. A class value without an entry
        /// has no path, and looking it up with the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<ClassTypes, string> BodyClassImageSources = new()
        {
            { ClassTypes.Default, "/resources/images/bodies/placeholderbody.png" },
            { ClassTypes.Other, "/resources/images/bodies/placeholderbody.png" },
            { ClassTypes.Star_O, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_B, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_A, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_F, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_G, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_K, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_M, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_L, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_T, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_Y, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_Proto, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_Carbon, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_WolfRayet, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_WhiteDrawf, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Star_NonSequence, "/resources/images/bodies/starbody.png" },
            { ClassTypes.Planet_AmmoniaWorld, "/resources/images/bodies/earthlikebody.png" },
            { ClassTypes.Planet_EarthlikeWorld, "/resources/images/bodies/earthlikebody.png" },
            { ClassTypes.Planet_WaterWorld, "/resources/images/bodies/earthlikebody.png" },
            { ClassTypes.Planet_WaterWorld_Terraformable, "/resources/images/bodies/earthlikebody.png" },
            { ClassTypes.Planet_HighMetalContentBody, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_HighMetalContentBody_Terraformable, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_IcyBody, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_MetalRichBody, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_RockyBody, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_RockyBodyTerraformable, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_RockyIceBody, "/resources/images/bodies/planetbody.png" },
            { ClassTypes.Planet_Class1GasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_Class2GasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_Class3GasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_Class4GasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_Class5GasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_GasGiantAmmoniaLife, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_GasGiantWaterLife, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_HeliumRichGasGiant, "/resources/images/bodies/gasgiantbody.png" },
            { ClassTypes.Planet_WaterGiant, "/resources/images/bodies/gasgiantbody.png" },
        };

        /// <summary>
        /// Every species maps to the same placeholder image, so this table only decides which
        /// species have a path at all. A species missing here gets no entry, and an indexer lookup
        /// for it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<SpeciesTypes, string> ExobiologySpeciesImageSources = new()
        {
            { SpeciesTypes.Default, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Other, "/resources/images/bodies/placeholderexobiology.png" },

            { SpeciesTypes.Aleoids, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.AmphoraPlants, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Anemone, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Bacterial, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.BarkMounds, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Barnacles, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.BrainTree, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Cactoid, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Clypeus, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Conchas, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.CrystallineShard, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Electricae, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Fonticulus, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Fumerolas, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Fungoids, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Frutexa, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Osseus, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Recepta, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Shrubs, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.SinuousTubers, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Stratum, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Tubus, "/resources/images/bodies/placeholderexobiology.png" },
            { SpeciesTypes.Tussocks, "/resources/images/bodies/placeholderexobiology.png" }
        };


    }
}
