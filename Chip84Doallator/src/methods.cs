using System;
using System.IO;
using System.Threading;

namespace Chip84Doallator
{
	class methods
	{
		// Instructions a second to instructions a tick of Display.refresh, which runs 60 ticks a
		// second and counts them in a byte.
		public static int cpuSpeed(int speed)
		{
			return Math.Min(speed / 60, 255);
		}

		public static void start(bool debug)
		{
			cpuTasks.reset();
			if (File.Exists(Program.path))
				File.ReadAllBytes(Program.path).CopyTo(cpuTasks.memory, 0x200);
			// Display.start blocks until the window closes, so the debug window's loop needs it on
			// a thread of its own.
			if (debug)
				new Thread(Display.start) { IsBackground = true }.Start();
			else
				Display.start();
		}
	}
}
