using System;
using SdlDotNet.Input;

namespace Chip84Doallator
{
	class keyboard
	{
		// The key at index K stands for CHIP-8 key K: 1 2 3 4 / Q W E R / A S D F / Z X C V
		// give 1 2 3 C / 4 5 6 D / 7 8 9 E / A 0 B F.
		private static Key[] keys = { Key.X, Key.One, Key.Two, Key.Three, Key.Q, Key.W, Key.E, Key.A, Key.S, Key.D, Key.Z, Key.C, Key.Four, Key.R, Key.F, Key.V };

		private static void setKey(Key key, bool down)
		{
			int i = Array.IndexOf(keys, key);
			if (i >= 0)
				cpuTasks.keys[i] = down;
		}
		public static void keyDown(object sender, KeyboardEventArgs args) { setKey(args.Key, true); }
		public static void keyUp(object sender, KeyboardEventArgs args) { setKey(args.Key, false); }
	}
}
