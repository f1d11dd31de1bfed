/*
 * Keeps the program's saved state in files under the process's starting directory: JSON for the
 * journal and settings, CSV tables under Resources for body and exobiology parameters, and a
 * plain-text exploration log that only grows. The JSON readers never fail outward: a missing,
 * unreadable or null file is replaced by a default object, which is written back at once and then
 * returned. The CSV readers have no such fallback and let parse errors reach the caller.
 * ValidateLogfileLocation is separate from the rest and inspects an outside folder rather than the
 * working directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text.Json;
using Void_Buddy.Models;

namespace Void_Buddy.Internals
{
    public class FileUtility
    {
        /// <summary>
        /// Rebuilt on each access, but always from the fixed WorkingDirectory, so every file path
        /// stays stable for the whole run.
        /// </summary>
        private static string JournalFileLocation => Path.Combine(WorkingDirectory, "Journal.json");
        private static string SettingsFileLocation => Path.Combine(WorkingDirectory, "Settings.json");

        private static string BodyParametersFileLocation => Path.Combine(WorkingDirectory, "Resources", "BodyParameters.csv");
        private static string ExobiologyParametersFileLocation => Path.Combine(WorkingDirectory, "Resources", "ExobiologyParameters.csv");

        private static string ExplorationLogFileLocation => Path.Combine(WorkingDirectory, "Exploration.log");

        /// <summary>
        /// The initializer runs once, when the type is first used, so a later change of the current
        /// directory does not move any of these files.
        /// </summary>
        public static string WorkingDirectory { get; } = Directory.GetCurrentDirectory();

        /// <summary>
        /// Checks if the provided parameter is a valid Directory/Filepath and is in-fact containing .log or .json files.
        /// </summary>
        public static bool ValidateLogfileLocation(string _location, bool _strict)
        {
            // A missing folder fails early, before DirectoryInfo would be asked to list files that
            // cannot be enumerated.
            if (!Directory.Exists(_location))
            {
                Logger.DebugMessage("Logfile Location Validation: Directory not found.", Logger.MessageTypes.Error);
                return false;
            }

            DirectoryInfo di = new DirectoryInfo(_location);

            bool dirHasLog = di.GetFiles("*.log").Any();
            bool dirHasJSON = di.GetFiles("*.json").Any();

            // Normal mode accepts a folder holding any .log or any .json file, whatever the files
            // are named.
            if (dirHasLog || dirHasJSON)
            {
                if (!_strict) 
                { 
                    Logger.DebugMessage("Logfile Location Validation: Normal: 'true'", Logger.MessageTypes.Information); 
                    return true;
                }

                // Strict mode also needs both kinds of file, matched case-insensitively through
                // ToLower: a .json file with "backpack" in its name and a .log file with "journal"
                // in its name. A folder holding only Journal.01.log passes normal mode but fails
                // strict mode.
                bool containsJSONBackpack = di.GetFiles("*.json").Any(x => x.Name.ToLower().Contains("backpack"));
                bool containsLOGJournal = di.GetFiles("*.log").Any(x => x.Name.ToLower().Contains("journal"));

                if (containsJSONBackpack && containsLOGJournal)
                {
                    Logger.DebugMessage("Logfile Location Validation: Normal: 'true', Strict: 'true'", Logger.MessageTypes.Information);
                    return true;
                }

                Logger.DebugMessage("Logfile Location Validation: Normal: 'true', Strict: 'false'", Logger.MessageTypes.Error);
                return false;
            }

            Logger.DebugMessage("Logfile Location Validation: Normal: 'false'", Logger.MessageTypes.Error);
            return false;
        }

        /// <summary>
        /// Attempts to read a saved Journal instance from disk, or if none exist, create a new one.
        /// </summary>
        public static Journal ReadJournalFile()
        {
            if (File.Exists(JournalFileLocation))
            {
                try
                {
                    string data = string.Empty;

                    using (StreamReader sr = new StreamReader(JournalFileLocation))
                        data = sr.ReadToEnd();

                    // IncludeFields lets public fields round-trip as well as properties, and
                    // case-insensitive matching accepts keys in any casing.
                    Journal? journal = JsonSerializer.Deserialize<Journal>(data, new JsonSerializerOptions() { IncludeFields = true, PropertyNameCaseInsensitive = true });

                    // A file containing the JSON literal null deserializes to null, so it falls
                    // through to the default path just as a missing file does.
                    if (journal != null)
                        return journal;
                }
                catch
                {
                    // Any exception, from the read or from malformed JSON, is only logged here,
                    // and the code then carries on to the default below.
                    Logger.DebugMessage($"Unable to read Journal File at '{JournalFileLocation}'!", Logger.MessageTypes.Error);
                }
            }

            // The fresh Journal is saved at once, so a corrupt file is overwritten with defaults
            // and its old contents are lost.
            Journal newJournal = new Journal();
            WriteJournalFile(newJournal);

            return newJournal;
        }

        /// <summary>
        /// Write out the provided Journal instance to a File.
        /// </summary>
        public static void WriteJournalFile(Journal _journal)
        {
            if (!Directory.Exists(WorkingDirectory))
            {
                Logger.DebugMessage($"Unable to write Journal File! Directory '{WorkingDirectory}' not found!", Logger.MessageTypes.Error);
                return;
            }

            // Serialization runs outside the try, so only errors from opening or writing the file
            // are caught and logged.
            string data = JsonSerializer.Serialize(_journal, new JsonSerializerOptions() { IncludeFields = true, PropertyNameCaseInsensitive = true, WriteIndented = true });

            try
            {
                using StreamWriter sw = new StreamWriter(JournalFileLocation);
                // StreamWriter(path) replaces any existing content rather than appending to it.
                // The using declaration disposes the writer at the end of the try block, and
                // disposing it flushes the data to disk.
                sw.Write(data);

                Logger.DebugMessage($"Saved '{JournalFileLocation}'!", Logger.MessageTypes.Information);
            }
            catch
            {
                Logger.DebugMessage($"Something went wrong when writing to the Journal File at '{JournalFileLocation}'!", Logger.MessageTypes.Error);
            }
        }

        /// <summary>
        /// Attempts to read a saved Settings instance from disk, or if none exist, create a new one.
        /// </summary>
        public static Settings ReadSettingsFile()
        {
            if (File.Exists(SettingsFileLocation))
            {
                try
                {
                    string data = string.Empty;

                    using (StreamReader sr = new StreamReader(SettingsFileLocation))
                        data = sr.ReadToEnd();

                    // Uses the same options and fallback as the journal reader, so a bad or null
                    // settings file is replaced by a Settings object holding its property
                    // defaults.
                    Settings? settings = JsonSerializer.Deserialize<Settings>(data, new JsonSerializerOptions() { IncludeFields = true, PropertyNameCaseInsensitive = true });

                    if (settings != null)
                        return settings;
                }
                catch
                {
                    Logger.DebugMessage($"Unable to read Settings File at '{SettingsFileLocation}'!", Logger.MessageTypes.Error);
                }
            }

            Settings newSettings = new Settings();
            WriteSettingsFile(newSettings);

            return newSettings;
        }

        /// <summary>
        /// Write out the provided Settings instance to a File.
        /// </summary>
        public static void WriteSettingsFile(Settings _settings)
        {
            if (!Directory.Exists(WorkingDirectory))
            {
                Logger.DebugMessage($"Unable to write Settings File! Directory '{WorkingDirectory}' not found!", Logger.MessageTypes.Error);
                return;
            }

            string data = JsonSerializer.Serialize(_settings, new JsonSerializerOptions() { IncludeFields = true, PropertyNameCaseInsensitive = true, WriteIndented = true });

            try
            {
                // Writes through the same overwrite pattern as the journal, and is called by
                // Main.SetSettingsProperty after each change.
                using (StreamWriter sw = new StreamWriter(SettingsFileLocation))
                {
                    sw.Write(data);

                    Logger.DebugMessage($"Saved '{SettingsFileLocation}'!", Logger.MessageTypes.Information);
                }
            }
            catch
            {
                Logger.DebugMessage($"Something went wrong when writing to the Settings File at '{SettingsFileLocation}'!", Logger.MessageTypes.Error);
            }
        }

        /// <summary>
        /// Attempts to read the BodyParameters csv file
        /// </summary>
        public static List<BodyParameters> ReadBodyParametersFile()
        {
            if (File.Exists(BodyParametersFileLocation))
            {
                // The header line is skipped, and each remaining line is split into a string[] (based on commas)
                IEnumerable<string[]> lines = File.ReadAllLines(BodyParametersFileLocation).Skip(1).Select(x => x.Split(","));

                // Splitting is deferred until this loop reads each row, but the whole file has
                // already been read into memory by ReadAllLines.
                List<BodyParameters> bodyParameters = new List<BodyParameters>();

                foreach (string[] parts in lines)
                {
                    // The columns are, in order, the ClassTypes integer, the name, the display
                    // name, the base value, the terraform value and the landable flag. A blank
                    // line yields a single empty field, so int.Parse throws, and the split does
                    // not honor quoted commas.
                    bodyParameters.Add(new BodyParameters()
                    {
                        Class = (Body.ClassTypes)int.Parse(parts[0]),
                        ClassString = parts[1],
                        ClassDisplayString = parts[2],
                        BaseValue = int.Parse(parts[3]),
                        TerraformValue = int.Parse(parts[4]),
                        Landable = bool.Parse(parts[5])
                    });
                }

                return bodyParameters;
            }

            // A missing file and a file holding only its header both give an empty list, so
            // callers cannot tell the two apart.
            return new List<BodyParameters>(); // Return an empty list
        }

        /// <summary>
        /// Attempts to read the ExobiologyParameters csv file
        /// </summary>
        public static List<ExobiologyParameters> ReadExobiologyParametersFile()
        {
            if (File.Exists(ExobiologyParametersFileLocation))
            {
                // The header line is skipped, and each remaining line is split into a string[] (based on commas)
                IEnumerable<string[]> lines = File.ReadAllLines(ExobiologyParametersFileLocation).Skip(1).Select(x => x.Split(","));

                List<ExobiologyParameters> exobiologyParameters = new List<ExobiologyParameters>();

                foreach (string[] parts in lines)
                {
                    // The columns are the SpeciesTypes integer, the name, the display name and the
                    // value. Extra columns are ignored, and fewer than four cause an
                    // IndexOutOfRangeException.
                    exobiologyParameters.Add(new ExobiologyParameters()
                    {
                        Species = (Exobiology.SpeciesTypes)int.Parse(parts[0]),
                        SpeciesString = parts[1],
                        SpeciesDisplayString = parts[2],
                        Value = int.Parse(parts[3])
                    });
                }

                return exobiologyParameters;
            }

            return new List<ExobiologyParameters>(); // Return an empty list
        }

        /// <summary>
        /// Write out the provided entry to the Log file.
        /// </summary>
        public static void WriteToExplorationLog(string _entry)
        {
            if (!File.Exists(ExplorationLogFileLocation))
            {
                // Close releases the handle that File.Create returns, so the append below can open
                // the file.
                File.Create(ExplorationLogFileLocation).Close();
            }

            // Each entry is stamped with the current UTC time, formatted by DateTimeOffset's
            // default culture-dependent format, and ends with the platform newline.
            File.AppendAllText(ExplorationLogFileLocation, $"[{DateTimeOffset.UtcNow}] {_entry}{Environment.NewLine}");
        }
    }
}
