/*
 * Turns journal entry text into model objects and routes them to the star system tracker, the
 * overlays and the journal. Receive reads the event name and hands scan, organic scan and jump
 * entries to their handlers, ignoring all others. Scan handling builds a Scan from the entry,
 * classifies it through the loaded parameter tables and records it in the current StarSystem. It
 * then updates the overlays according to whether that body was seen before. A jump replaces the
 * current system, so body tracking starts over in each system.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


using Void_Buddy.Models;
using static Void_Buddy.Models.Body;

namespace Void_Buddy.Internals
{
    public class Buddy
    {
        /// <summary>
        /// Holds the bodies scanned since the last jump; it starts empty, so scans received before
        /// any jump are still tracked.
        /// </summary>
        private StarSystem CurrentStarSystem { get; set; } = new();
        public enum EventTypes
        {
            Default,
            Scan,
            FSDJump,
        }
        public void Receive(string _entry)
        {
            string _eventString = Helpers.FindPropertyInEntry(_entry, "event");
            Logger.DebugMessage($"Received a '{_eventString}' Event!\n", Logger.MessageTypes.Information);
            // Lowercasing lets any capitalisation of a known name reach its case; anything else,
            // including an empty name, falls to default and is dropped.
            switch (_eventString.ToLower())
            {
                case "scan":
                    {
                        HandleScanEvent(_entry);
                        break;
                    }
                case "scanorganic":
                    {
                        HandleScanOrganicEvent(_entry);
                        break;
                    }
                case "fsdjump":
                    {
                        HandleFSDJumpEvent(_entry);
                        break;
                    }
                default:
                    {
                        return;
                    }

            }
        }

        public void HandleScanEvent(string _entry)
        {

            // Belt cluster bodies are skipped before any parsing, so they never enter the system
            // lists or the overlays.
            if (Helpers.FindPropertyInEntry(_entry, "bodyname").ToLower().Contains("belt cluster"))
            {
                return;
            }

            // Each numeric field falls back to -1 and each flag to false when its property is
            // absent or unparsable, but the timestamp uses DateTimeOffset.Parse, which throws on a
            // malformed value. Decimals are parsed with the invariant culture, so a value such as
            // 1234.5 reads the same under any system locale.
            Scan _scan = new()
            {
                Timestamp = DateTimeOffset.Parse(Helpers.FindPropertyInEntry(_entry, "timestamp")),
                Body = new()
                {

                    StarSystem = Helpers.FindPropertyInEntry(_entry, "starsystem"),

                    SystemAddress = long.TryParse(Helpers.FindPropertyInEntry(_entry, "systemaddress"), out long longValue)
                    ? longValue
                    : -1,

                    Name = Helpers.FindPropertyInEntry(_entry, "bodyname"),

                    ID = int.TryParse(Helpers.FindPropertyInEntry(_entry, "bodyid"), out int intValue)
                    ? intValue
                    : -1,

                    DistanceFromArrivalLS = double.TryParse(Helpers.FindPropertyInEntry(_entry, "distancefromarrivalls"), NumberStyles.Float, CultureInfo.InvariantCulture, out double dValue)
                    ? dValue
                    : -1,

                    SubClass = "",
                    Atmosphere = "",
                    AtmosphereType = "",
                    AtmosphereComposition = "",

                    SurfaceGravity = double.TryParse(Helpers.FindPropertyInEntry(_entry, "surfacegravity"), NumberStyles.Float, CultureInfo.InvariantCulture, out double gValue)
                    ? gValue
                    : -1,

                    SurfaceTemperature = double.TryParse(Helpers.FindPropertyInEntry(_entry, "surfacetemperature"), NumberStyles.Float, CultureInfo.InvariantCulture, out double tValue)
                    ? tValue
                    : -1,

                    Landable = bool.TryParse(Helpers.FindPropertyInEntry(_entry, "landable"), out bool bValue1)
                    ? bValue1
                    : false,

                    WasDiscovered = bool.TryParse(Helpers.FindPropertyInEntry(_entry, "wasdiscovered"), out bool bValue2)
                    ? bValue2
                    : false,

                    WasMapped = bool.TryParse(Helpers.FindPropertyInEntry(_entry, "wasmapped"), out bool bValue3)
                    ? bValue3
                    : false,

                    WasFootFalled = bool.TryParse(Helpers.FindPropertyInEntry(_entry, "wasfootfalled"), out bool bValue4)
                    ? bValue4
                    : false

                }
            };

            string _starType = Helpers.FindPropertyInEntry(_entry, "startype").ToLower();
            string _planetClass = Helpers.FindPropertyInEntry(_entry, "planetclass").ToLower();
            // A star type wins when both are present; the planet class is tried only when the star
            // type is empty, and with neither the body is marked Other.
            if (!String.IsNullOrEmpty(_starType))
            {
                // Both sides are lowercased, so table class strings match regardless of case. The
                // cast to a nullable lets FirstOrDefault return null on no match, instead of a
                // default struct that would look like a real entry.
                BodyParameters? _bodyParameters = Data.BodyParameters.Where(x => x.ClassString.ToLower() == _starType).Select(x => (BodyParameters?)x).FirstOrDefault();
                if (_bodyParameters != null)
                {
                    _scan.Body.IsStar = true;
                    _scan.Body.Class = _bodyParameters.Value.Class;
                    _scan.Body.ClassString = _bodyParameters.Value.ClassString;
                    _scan.Body.ClassDisplayString = _bodyParameters.Value.ClassDisplayString;
                    // Stars take their mass from stellarmass and planets below from massem, each
                    // defaulting to -1.
                    _scan.Body.Mass = double.TryParse(Helpers.FindPropertyInEntry(_entry, "stellarmass"), NumberStyles.Float, CultureInfo.InvariantCulture, out double mValue)
                    ? mValue
                    : -1;
                }
                else
                {
                    // An unknown type only sets Class to Other and logs it; the star flag, class
                    // strings and Mass are not set here.
                    _scan.Body.Class = ClassTypes.Other;
                    Logger.DebugMessage($"Potentially unhandled StarType: SC: '{_starType}', (PC: '{_planetClass}')", Logger.MessageTypes.Error);
                }
            }
            else if (!String.IsNullOrEmpty(_planetClass))
            {
                BodyParameters? _bodyParameters = Data.BodyParameters.Where(x => x.ClassString.ToLower() == _planetClass).Select(x => (BodyParameters?)x).FirstOrDefault();
                if (_bodyParameters != null)
                {
                    _scan.Body.IsPlanet = true;
                    _scan.Body.Class = _bodyParameters.Value.Class;
                    _scan.Body.ClassString = _bodyParameters.Value.ClassString;
                    _scan.Body.ClassDisplayString = _bodyParameters.Value.ClassDisplayString;
                    _scan.Body.Mass = double.TryParse(Helpers.FindPropertyInEntry(_entry, "massem"), NumberStyles.Float, CultureInfo.InvariantCulture, out double mValue)
                    ? mValue
                    : -1;
                }
                else
                {
                    _scan.Body.Class = ClassTypes.Other;
                    Logger.DebugMessage($"Potentially unhandled PlanetClass: PC: '{_planetClass}', (SC: '{_starType}')", Logger.MessageTypes.Error);
                }
            }
            else
            {
                _scan.Body.Class = ClassTypes.Other;
                Logger.DebugMessage($"Unhandled Star or Planet Class: SC: '{_starType}', PC: '{_planetClass}'", Logger.MessageTypes.Error);
            }

            // Parsing ignores case, and a missing or unrecognised value falls back to Default; the
            // same pattern follows for reserve level and scan type. Enum.TryParse also accepts
            // numeric strings.
            if (Enum.TryParse(Helpers.FindPropertyInEntry(_entry, "terraformstate"), true, out TerraformStates _terraformState))
            {
                _scan.Body.TerraformState = _terraformState;
            }
            else
            {
                _scan.Body.TerraformState = TerraformStates.Default;
            }

            if (Enum.TryParse(Helpers.FindPropertyInEntry(_entry, "reservelevel"), true, out ReserveLevels _reserveLevel))
            {
                _scan.Body.ReserveLevel = _reserveLevel;
            }
            else
            {
                _scan.Body.ReserveLevel = ReserveLevels.Default;
            }

            if (Enum.TryParse(Helpers.FindPropertyInEntry(_entry, "scantype"), true, out Scan.ScanTypes _scantype))
            {
                _scan.ScanType = _scantype;
            }
            else
            {
                _scan.ScanType = Scan.ScanTypes.Default;
            }

            // Values are calculated before ProcessScan, which, on a body's first scan, stores this
            // same Body object in the system's lists.
            _scan.CalculateBodyValues();
            CurrentStarSystem.ProcessScan(_scan);

            // Only these three scan types reach the overlays and the journal; Default from an
            // unparsed type, or any other member, is recorded in the system but shown nowhere.
            if (_scan.ScanType == Scan.ScanTypes.Basic || _scan.ScanType == Scan.ScanTypes.Detailed || _scan.ScanType == Scan.ScanTypes.AutoScan)
            {
                // After ProcessScan, a body still in the FSS list is being seen for the first time
                // in this system, so it goes to both overlays.
                if (CurrentStarSystem.IsFSSBody(_scan.Body))
                {
                    OverlayManager.Instance.Overlay_ScanInformation?.Add(_scan);
                    OverlayManager.Instance.Overlay_SystemScanLog?.Add(_scan);
                }
                // A second scan of the same name moves the body to the DSS list, so it is taken
                // off the scan log. Later scans repeat this removal, because ProcessScan leaves
                // DSS bodies in place.
                if (CurrentStarSystem.IsDSSBody(_scan.Body))
                {
                    OverlayManager.Instance.Overlay_SystemScanLog?.Remove(_scan);
                }

                Main.Journal.HandleScanEvent(_scan);
            }

        }

        /// <summary>
        /// Builds a ScanOrganic from the entry, attaches species and value data when the localised
        /// species name is found in the table, and shows it on the scan information overlay unless
        /// it is an Analyse step.
        /// </summary>
        public void HandleScanOrganicEvent(string _entry)
        {
            // SystemAddress stays a string here, unlike the long kept on Body. BodyID comes from
            // the entry's body property, with -1 when that is not an integer.
            ScanOrganic _scan = new()
            {

                Timestamp = DateTimeOffset.Parse(Helpers.FindPropertyInEntry(_entry, "timestamp")),

                Genus = Helpers.FindPropertyInEntry(_entry, "genus"),

                GenusLocalized = Helpers.FindPropertyInEntry(_entry, "genus_localised"),

                Species = Helpers.FindPropertyInEntry(_entry, "species"),

                SpeciesLocalized = Helpers.FindPropertyInEntry(_entry, "species_localised"),

                Variant = Helpers.FindPropertyInEntry(_entry, "variant"),

                VariantLocalized = Helpers.FindPropertyInEntry(_entry, "variant_localised"),

                WasLogged = bool.TryParse(Helpers.FindPropertyInEntry(_entry, "waslogged"), out bool bValue)
                    ? bValue
                    : false,

                SystemAddress = Helpers.FindPropertyInEntry(_entry, "systemaddress"),

                BodyID = int.TryParse(Helpers.FindPropertyInEntry(_entry, "body"), out int intValue)
                    ? intValue
                    : -1
            };

            // Matching is exact and case-sensitive against the localised species name, unlike the
            // lowercased body class lookup; with no match, Exobiology is left unassigned.
            ExobiologyParameters? _exobiologyParameters = Data.ExobiologyParameters.Where(ep => ep.SpeciesString == _scan.SpeciesLocalized).Select(ep => (ExobiologyParameters?)ep).FirstOrDefault();
            if (_exobiologyParameters != null)
            {
                _scan.Exobiology = new Exobiology
                {
                    Name = _exobiologyParameters.Value.SpeciesDisplayString,
                    Value = _exobiologyParameters.Value.Value,
                    Species = _exobiologyParameters.Value.Species
                };

            }


            // A scan is shown only when its type parses and is not Analyse; an unparsed type
            // becomes Default and is never shown.
            if (Enum.TryParse(Helpers.FindPropertyInEntry(_entry, "scantype"), true, out ScanOrganic.ScanTypes _scantype))
            {
                _scan.ScanType = _scantype;
                if (_scantype != ScanOrganic.ScanTypes.Analyse)
                {
                    OverlayManager.Instance.Overlay_ScanInformation?.Add(_scan);
                }
            }
            else
            {
                _scan.ScanType = ScanOrganic.ScanTypes.Default;
            }
        }

        /// <summary>
        /// A new StarSystem discards the previous FSS and DSS lists, so a body scanned after the
        /// jump counts as first seen again. The scan log overlay receives the new system name after
        /// the jump is written to the exploration log.
        /// </summary>
        private void HandleFSDJumpEvent(string _entry)
        {
            CurrentStarSystem = new()
            {
                Name = Helpers.FindPropertyInEntry(_entry, "starsystem"),
                Address = Helpers.FindPropertyInEntry(_entry, "systemaddress")
            };
            FileUtility.WriteToExplorationLog($">>> '{CurrentStarSystem.Name} {CurrentStarSystem.Address})");
            OverlayManager.Instance.Overlay_SystemScanLog?.HandleFSDJumpEvent(CurrentStarSystem.Name);


        }
    }
}
