/*
 * Draws a 64x32 on/off CHIP-8 frame into an SDL window and drives emulation from the SDL event
 * loop. The static fields take the window size, the whole-pixel cell size, the centring offsets
 * and both colours from the configuration when the type is first used. start opens the window,
 * registers the handlers and blocks in Events.Run. Each tick runs up to cpuSpeed CPU steps and
 * then the timers. pixel writes both the boolean shadow array and the surface, so initSizeScreen
 * can repaint every cell from screenArr after a resize.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;

using SdlDotNet.Core;
using SdlDotNet.Audio;
using SdlDotNet.Graphics;
using SdlDotNet.Input;

namespace Chip84Doallator
{
    class Display
    {
        public const byte widthChip8 = 64;
        public const byte heightChip8 = 32;
        public static int cpuSpeed = Chip84Doallator.methods.cpuSpeed(int.Parse(Program.configEmulator["cpuSpeed"].ToString()));
        public static bool paused = false;
        public static int width = screenSize(widthChip8);
        public static int height = screenSize(heightChip8);
        public static Sound beep = null;
        /// <summary>
        /// Cell size is the floored whole number of window pixels per CHIP-8 pixel. For example, a
        /// width of 700 gives 700/64 = 10.9, which floors to 10.
        /// </summary>
        private static byte pixelWidth = (byte)Math.Floor((decimal)width / (decimal)widthChip8);
        private static byte pixelHeight = (byte)Math.Floor((decimal)height / (decimal)heightChip8);
        public static Color colorBg = Color.FromArgb(int.Parse(Program.configEmulator["colorR1"].ToString()), int.Parse(Program.configEmulator["colorG1"].ToString()), int.Parse(Program.configEmulator["colorB1"].ToString()));
        private static Color colorPx = Color.FromArgb(int.Parse(Program.configEmulator["colorR2"].ToString()), int.Parse(Program.configEmulator["colorG2"].ToString()), int.Parse(Program.configEmulator["colorB2"].ToString()));
        /// <summary>
        /// Indexed [x, y]; true means the pixel is lit with colorPx.
        /// </summary>
        public static bool[,] screenArr = new bool[widthChip8, heightChip8];
        public static Surface screen = null;
        /// <summary>
        /// These are ready-made pixelWidth by pixelHeight blocks handed to SetPixels. They must be
        /// rebuilt whenever the cell size changes.
        /// </summary>
        private static Color[,] pixelWhite = colorBlock(colorPx);
        private static Color[,] pixelBlack = colorBlock(colorBg);
        /// <summary>
        /// Centres the grid in the leftover margin. With a width of 700 and cells of 10, the offset
        /// is (700 - 640) / 2 = 30.
        /// </summary>
        private static byte offsetX = (byte)Math.Floor(((decimal)width - pixelWidth * widthChip8) / 2);
        private static byte offsetY = (byte)Math.Floor(((decimal)height - pixelHeight * heightChip8) / 2);
        public static void initSizeScreen(int w, int h, bool fs)
        {
            width = w;
            height = h;
            screen = Video.SetVideoMode(width, height, true, false, fs);
            // The geometry must be recomputed before colorBlock runs, because colorBlock sizes its
            // array from pixelWidth and pixelHeight.
            pixelWidth = (byte)Math.Floor((decimal)width / (decimal)widthChip8);
            pixelHeight = (byte)Math.Floor((decimal)height / (decimal)heightChip8);
            offsetX = (byte)Math.Floor(((decimal)width - pixelWidth * widthChip8) / 2);
            offsetY = (byte)Math.Floor(((decimal)height - pixelHeight * heightChip8) / 2);
            pixelWhite = colorBlock(colorPx);
            pixelBlack = colorBlock(colorBg);
            screen.Fill(colorBg);
            byte i = 0;
            byte j = 0;
            // Repaints all 2048 cells from the shadow array, because the new surface starts out
            // filled with the background colour.
            for (j = 0; j < heightChip8; j++)
                for (i = 0; i < widthChip8; i++)
                    screen.SetPixels(new Point(i * pixelWidth + offsetX, j * pixelHeight + offsetY), (screenArr[i, j]) ? pixelWhite : pixelBlack);
            screen.Update();
        }
        private static int screenSize(byte sizeChip8)
        {
            int a;
            if (Program.configEmulator["custom"].ToString() == "0")
            {
                byte zoom = byte.Parse(Program.configEmulator["zoom"].ToString());
                // In zoom mode each CHIP-8 pixel becomes 8*(zoom+1) window pixels, so zoom 0 gives
                // 512x256 and zoom 1 gives 1024x512.
                a = (sizeChip8 == widthChip8) ? widthChip8 * (8 * (zoom + 1)) : heightChip8 * (8 * (zoom + 1));
            }
            else
            {
                int width = int.Parse(Program.configEmulator["width"].ToString());
                int height = int.Parse(Program.configEmulator["height"].ToString());
                // If either custom dimension is below 512x256, both axes fall back to 512x256.
                if (width < 512 || height < 256)
                    a = (sizeChip8 == widthChip8) ? 512 : 256;
                else
                    a = (sizeChip8 == widthChip8) ? width : height;
            }
            return a;
        }
        public static void start()
        {
            beep = Chip84Doallator.sound.soundToByte();
            beep.Volume = byte.Parse(Program.configEmulator["volume"].ToString());
            // The caption uses the file name after the last separator, with an extension of one to
            // four letters or digits removed. For example, "games/pong.ch8" becomes "Chip 8 -
            // pong".
            Video.WindowCaption = "Chip 8 - " + Regex.Replace(Program.path.Substring(Program.path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1), @"\.[a-zA-Z0-9]{1,4}$", "");
            Video.WindowIcon();
            screen = Video.SetVideoMode(width, height, true, false, Program.configEmulator["fullScreen"].ToString() == "1");
            screen.Fill(colorBg);
            Events.Fps = 60;
            Events.Tick += new EventHandler<TickEventArgs>(refresh);
            Events.Quit += new EventHandler<QuitEventArgs>(quit);
            Events.VideoResize += new EventHandler<VideoResizeEventArgs>(videoResize);
            Events.KeyboardUp += new EventHandler<KeyboardEventArgs>(Chip84Doallator.keyboard.keyUp);
            Events.KeyboardDown += new EventHandler<KeyboardEventArgs>(Chip84Doallator.keyboard.keyDown);
            // Blocks here, dispatching ticks, keys and resizes until the application quits.
            Events.Run();
        }
        private static Color[,] colorBlock(Color color)
        {
            byte i = 0;
            byte j = 0;
            Color[,] arrTemp = new Color[pixelWidth, pixelHeight];
            for (i = 0; i < pixelWidth; i++)
                for (j = 0; j < pixelHeight; j++)
                    arrTemp[i, j] = color;
            return arrTemp;
        }
        public static void pixel(byte x, byte y, bool color)
        {
            screenArr[x, y] = color;
            // The block is drawn from the cell's top-left corner, so a cell spans pixelWidth by
            // pixelHeight window pixels.
            screen.SetPixels(new Point(x * pixelWidth + offsetX, y * pixelHeight + offsetY), (color) ? pixelWhite : pixelBlack);
        }
        public static void screenInit()
        {
            screen.Fill(colorBg);
            // Replacing the array as well as filling the surface keeps the two in step, so a later
            // resize cannot repaint pixels that were cleared.
            screenArr = new bool[widthChip8, heightChip8];
        }
        private static void refresh(object sender, TickEventArgs args)
        {
            byte i = 0;
            for (i = 0; i < cpuSpeed; i++)
            {
                // Pausing only skips the remaining CPU steps; the timer and sound countdowns below
                // still run on every tick.
                if (paused)
                    break;
                Chip84Doallator.cpuTasks.execute();
            }
            Chip84Doallator.cpuTasks.count();
            Chip84Doallator.sound.countAndPlay();
        }
        public static void videoResize(object sender, VideoResizeEventArgs args)
        {
            // A resize always requests windowed mode.
            initSizeScreen(args.Width, args.Height, false);
        }
        public static void quit(object sender, QuitEventArgs args)
        {
            Events.QuitApplication();
        }
    }
}
