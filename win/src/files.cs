using System.IO;
using System.Collections;
using readWriteCfg;
namespace win
{
	internal class files {
		
		public static Hashtable cfgCur;
		public static Hashtable cfgEmu;
		
		private static string pathCfgEmu;
		
		
		//Read user configuration
		public static void init(string rom)
		{
			cfgCur = cfg.read(Path.Combine("cfgs", "doallator.cfg"));
			
			//init emu configuration
			pathCfgEmu = Path.Combine("cfgs", cfgCur["emuSelect"]+".cfg");
			// An empty rom selects the emulator's default file; a game file lives under the
			// emulator name plus "Roms" folder, so save() writes per-game settings only when a rom
			// was given.
			if(rom!="") pathCfgEmu = Path.Combine("cfgs", cfgCur["emuSelect"]+"Roms", rom+".cfg");
			
			
			//copy default config file in case not exist the especific config file
			if(!File.Exists(pathCfgEmu)) File.Copy(Path.Combine("cfgs", cfgCur["emuSelect"]+".cfg"), pathCfgEmu);
			
			cfgEmu = cfg.read(pathCfgEmu);
		}
		
		public static void save()
		{
			cfg.save(cfgEmu, pathCfgEmu);
		}
		
		public static void restore()
		{
			//Clear emu configuration
			cfgEmu.Clear();
			// Rereading from disk drops unsaved edits, since save() is the only writer of
			// pathCfgEmu.
			cfgEmu = cfg.read(pathCfgEmu);
		}
	}
}
