/*
 * Sends colored, time-stamped debug lines to a console window allocated at run time. Output is
 * gated by Main.Settings.DEBUG_OUTPUT_ENABLED, so Initialize has to run after the settings are
 * loaded.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Void_Buddy.Internals
{
    public class Logger
    {
        public enum MessageTypes
        {
            Normal,
            Information,
            Warning,
            Error
        }

        #region Starter & Disposal

        [DllImport("kernel32.dll")]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        private static extern bool FreeConsole();

        public static void Initialize()
        {
            if (!Main.Settings.DEBUG_OUTPUT_ENABLED)
                return;

            AllocConsole();

            // After AllocConsole, standard output is reopened with AutoFlush turned on, so each
            // line appears at once.
            StreamWriter consoleStreamWriter = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
            Console.SetOut(consoleStreamWriter);
        }

        public static void DeInitialize()
        {
            FreeConsole();
        }

        #endregion

        #region Write DebugMessages

        private static void Write(string _msg, MessageTypes _mt = MessageTypes.Normal)
        {
            // Messages logged while the journal loads at startup arrive before Settings is
            // assigned, so they are dropped here.
            if (Main.Settings == null)
                return;

            if (Main.Settings.DEBUG_OUTPUT_ENABLED)
            {
                switch (_mt)
                {
                    // The default case shares Normal's white, so an out-of-range value still
                    // prints.
                    case MessageTypes.Normal: default: Console.ForegroundColor = ConsoleColor.White; break;
                    case MessageTypes.Information: Console.ForegroundColor = ConsoleColor.Cyan; break;
                    case MessageTypes.Warning: Console.ForegroundColor = ConsoleColor.Yellow; break;
                    case MessageTypes.Error: Console.ForegroundColor = ConsoleColor.Red; break;
                }

                Console.WriteLine($"{DateTime.Now.TimeOfDay} >>> {_msg}");
            }
        }

        public static void DebugMessage(string _msg, MessageTypes _mt = MessageTypes.Normal)
        {
            Write(_msg, _mt);
        }

        public static void DebugMessage(int _msg, MessageTypes _mt = MessageTypes.Normal)
        {
            Write(_msg.ToString(), _mt);
        }

        #endregion
    }
}
