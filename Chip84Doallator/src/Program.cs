/*
 * Takes the ROM path from the first argument, loads that game's own config if one exists or else
 * the shared one, and then either opens the debug window or starts emulation directly.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;

namespace Chip84Doallator
{
    class Program
    {
        public static Hashtable configEmulator;
        public static bool debugEnable;
        public static string path;

        static Hashtable param()
        {
			// Strips the folder and a 1–4 character extension, e.g. "roms/PONG.ch8" gives
			// "PONG". A path without a folder is used whole.
			string gameName = Regex.Replace(path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1), @"\.[a-zA-Z0-9]{1,4}$", "");

			// A per-game file named after the ROM takes precedence over the shared config.
			if (File.Exists(Path.Combine("cfgs", "Chip84DoallatorRoms", gameName + ".cfg")))
				return configEmulator = readWriteCfg.cfg.read(Path.Combine("cfgs", "Chip84DoallatorRoms", gameName + ".cfg"));
			else
				return readWriteCfg.cfg.read(Path.Combine("cfgs", "Chip84Doallator.cfg"));
		}
		
		static string argsPath(string[] argsPath){
            return (argsPath.Length > 0) ? argsPath[0] : ""; 
        }

        static void Main(string[] args)
        {
			// This must come before param(), which reads the static path.
			path = argsPath(args);
            configEmulator = param();
            // Only the exact text "1" enables debugging, so "true" does not.
            debugEnable = configEmulator["debugEnable"].ToString() == "1";

            if (debugEnable){
                System.Windows.Forms.Application.EnableVisualStyles();
                // WinForms requires this before any window is created, so it precedes Run.
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                System.Windows.Forms.Application.Run(new debug());
            } else {
                methods.start(false);
            }
        }
    }
}
