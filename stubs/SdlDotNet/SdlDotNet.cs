// Stands in for SdlDotNet, which no registry serves: only the members that the emulator calls,
// handing on to Tao.Sdl (SDL 1.2 and SDL_mixer) for the window, drawing, events and sound.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet.Graphics
{
	public class Surface
	{
		private readonly IntPtr handle;
		internal Surface(IntPtr handle) { this.handle = handle; }
		private void fill(int x, int y, int w, int h, Color color)
		{
			Sdl.SDL_Rect rect = new Sdl.SDL_Rect((short)x, (short)y, (short)w, (short)h);
			// The format pointer follows the 32-bit flags, padded to a pointer's size.
			Sdl.SDL_FillRect(handle, ref rect, Sdl.SDL_MapRGB(Marshal.ReadIntPtr(handle, IntPtr.Size), color.R, color.G, color.B));
		}
		// SDL clips the rectangle to the surface.
		public void Fill(Color color) { fill(0, 0, short.MaxValue, short.MaxValue, color); }
		public void SetPixels(Point point, Color[,] colors)
		{
			for (int x = 0; x < colors.GetLength(0); x++)
				for (int y = 0; y < colors.GetLength(1); y++)
					fill(point.X + x, point.Y + y, 1, 1, colors[x, y]);
		}
		public void Update() { Sdl.SDL_Flip(handle); }
	}

	public static class Video
	{
		static Video() { Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_VIDEO); }
		public static string WindowCaption { set { Sdl.SDL_WM_SetCaption(value, value); } }
		// SdlDotNet sets an icon of its own; this one is blank.
		public static void WindowIcon() { Sdl.SDL_WM_SetIcon(Sdl.SDL_CreateRGBSurface(0, 32, 32, 32, 0, 0, 0, 0), null); }
		public static Surface SetVideoMode(int width, int height, bool resizable, bool openGL, bool fullScreen)
		{
			return new Surface(Sdl.SDL_SetVideoMode(width, height, 32, (resizable ? Sdl.SDL_RESIZABLE : 0) | (fullScreen ? Sdl.SDL_FULLSCREEN : 0)));
		}
	}

	public class VideoResizeEventArgs : EventArgs { public int Width, Height; }
}

namespace SdlDotNet.Core
{
	using SdlDotNet.Graphics;
	using SdlDotNet.Input;

	public class TickEventArgs : EventArgs { }
	public class QuitEventArgs : EventArgs { }

	public static class Events
	{
		private static bool quit;
		public static int Fps { get; set; }
		public static event EventHandler<TickEventArgs> Tick;
		public static event EventHandler<QuitEventArgs> Quit;
		public static event EventHandler<VideoResizeEventArgs> VideoResize;
		public static event EventHandler<KeyboardEventArgs> KeyboardDown, KeyboardUp;
		// Raises SDL's events as they come and Tick Fps times a second, until QuitApplication.
		public static void Run()
		{
			quit = false;
			while (!quit)
			{
				int next = Sdl.SDL_GetTicks() + 1000 / Fps;
				Sdl.SDL_Event e;
				while (Sdl.SDL_PollEvent(out e) == 1)
					if (e.type == Sdl.SDL_QUIT) Quit?.Invoke(null, new QuitEventArgs());
					else if (e.type == Sdl.SDL_VIDEORESIZE) VideoResize?.Invoke(null, new VideoResizeEventArgs { Width = e.resize.w, Height = e.resize.h });
					else if (e.type == Sdl.SDL_KEYDOWN || e.type == Sdl.SDL_KEYUP)
						(e.type == Sdl.SDL_KEYDOWN ? KeyboardDown : KeyboardUp)?.Invoke(null, new KeyboardEventArgs { Key = (Key)e.key.keysym.sym });
				Tick?.Invoke(null, new TickEventArgs());
				Sdl.SDL_Delay(Math.Max(0, next - Sdl.SDL_GetTicks()));
			}
			Sdl.SDL_Quit();
		}
		public static void QuitApplication() { quit = true; }
	}
}

namespace SdlDotNet.Input
{
	// SDL 1.2's key symbols of the keys that the emulator uses.
	public enum Key { One = 49, Two, Three, Four, A = 97, C = 99, D, E, F, Q = 113, R, S, V = 118, W, X, Z = 122 }
	public class KeyboardEventArgs : EventArgs { public Key Key; }
}

namespace SdlDotNet.Audio
{
	public class Sound
	{
		private readonly IntPtr chunk;
		private int channel = -1;
		// data holds a whole WAV file.
		public Sound(byte[] data)
		{
			Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_AUDIO);
			SdlMixer.Mix_OpenAudio(22050, (short)Sdl.AUDIO_S16SYS, 1, 1024);
			GCHandle pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
			chunk = SdlMixer.Mix_LoadWAV_RW(Sdl.SDL_RWFromMem(pinned.AddrOfPinnedObject(), data.Length), 1);
			pinned.Free();
		}
		public int Volume { set { SdlMixer.Mix_VolumeChunk(chunk, value); } }
		public void Play(bool loop) { channel = SdlMixer.Mix_PlayChannel(-1, chunk, loop ? -1 : 0); }
		public void Stop() { SdlMixer.Mix_HaltChannel(channel); }
	}
}
