using System;
using System.Windows.Forms;

namespace win
{
	internal class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			//args[0] is the game's name, as the emulator names its file; none edits the defaults
			files.init(args.Length > 0 ? args[0] : "");
			Application.Run(new settings());
		}
	}
}
