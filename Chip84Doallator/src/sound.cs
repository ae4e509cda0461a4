using System.IO;
using System.Reflection;
using SdlDotNet.Audio;

namespace Chip84Doallator
{
	class sound
	{
		private static bool playing = false;

		public static Sound soundToByte()
		{
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("beep.wav");
			byte[] bytes = new byte[stream.Length];
			stream.Read(bytes, 0, bytes.Length);
			return new Sound(bytes);
		}

		// The beep loops while the sound timer is above 0; the timer counts down one a tick.
		public static void countAndPlay()
		{
			if (cpuTasks.soundTimer > 0 != playing)
			{
				playing = !playing;
				if (playing) Display.beep.Play(true);
				else Display.beep.Stop();
			}
			if (cpuTasks.soundTimer > 0) cpuTasks.soundTimer--;
		}
	}
}
