using System.IO;
using System.Reflection;
using Chip84Doallator;
using SdlDotNet.Input;
using Xunit;

// One class, so the tests, which share the programs' static state, run one after another.
public class tests
{
	public tests()
	{
		Program.configEmulator = readWriteCfg.cfg.read(Path.Combine("cfgs", "Chip84Doallator.cfg"));
		Display.initSizeScreen(512, 256, false);
		cpuTasks.reset();
	}

	// Writes the instructions at PC and runs as many steps.
	private static byte[] run(params int[] ops)
	{
		for (int i = 0; i < ops.Length; i++)
		{
			cpuTasks.memory[cpuTasks.PC + 2 * i] = (byte)(ops[i] >> 8);
			cpuTasks.memory[cpuTasks.PC + 2 * i + 1] = (byte)ops[i];
		}
		for (int i = 0; i < ops.Length; i++)
			cpuTasks.execute();
		return cpuTasks.V;
	}

	private static void key(Key key, bool down)
	{
		if (down) keyboard.keyDown(null, new KeyboardEventArgs { Key = key });
		else keyboard.keyUp(null, new KeyboardEventArgs { Key = key });
	}

	[Fact]
	public void arithmeticSetsVF()
	{
		Assert.Equal(new byte[] { 0x01, 1 }, new[] { run(0x60FF, 0x6102, 0x8014)[0], cpuTasks.V[0xF] });
		Assert.Equal(new byte[] { 0xFF, 0 }, new[] { run(0x6001, 0x6102, 0x8015)[0], cpuTasks.V[0xF] });
		Assert.Equal(new byte[] { 0x01, 1 }, new[] { run(0x6001, 0x6102, 0x8017)[0], cpuTasks.V[0xF] });
		Assert.Equal(new byte[] { 0x40, 1 }, new[] { run(0x6081, 0x8006)[0], cpuTasks.V[0xF] });
		Assert.Equal(new byte[] { 0x02, 1 }, new[] { run(0x6081, 0x800E)[0], cpuTasks.V[0xF] });
		Assert.Equal(10, methods.cpuSpeed(600));
	}

	[Fact]
	public void callReturnAndSkips()
	{
		// Calls 0x208, which sets V0 and returns; 3005 then skips 6101, and 4005 does not skip.
		run(0x2208, 0x3005, 0x6101, 0x4005, 0x6005, 0x00EE);
		Assert.Equal(0, cpuTasks.V[1]);
		Assert.Equal(0x20A, cpuTasks.PC);
	}

	[Fact]
	public void bcdStoreAndLoad()
	{
		byte[] v = run(0x60FE, 0xA300, 0xF033, 0xF265, 0xA310, 0xF155);
		Assert.Equal(new byte[] { 2, 5, 4 }, new[] { v[0], v[1], v[2] });
		Assert.Equal(new byte[] { 2, 5, 0 }, new[] { cpuTasks.memory[0x310], cpuTasks.memory[0x311], cpuTasks.memory[0x312] });
		Assert.Equal(0x310, cpuTasks.I);
	}

	[Fact]
	public void spriteDrawnErasedAndCleared()
	{
		// The font's 0 at x 62: its top row wraps to columns 0 and 1.
		run(0x6000, 0xF029, 0x613E, 0xD105);
		Assert.True(Display.screenArr[63, 0] && Display.screenArr[1, 0] && !Display.screenArr[2, 0] && !Display.screenArr[63, 1]);
		Assert.Equal(0, cpuTasks.V[0xF]);
		run(0xD105);
		Assert.False(Display.screenArr[63, 0] || Display.screenArr[1, 0]);
		Assert.Equal(1, cpuTasks.V[0xF]);
		run(0xD105, 0x00E0);
		Assert.False(Display.screenArr[1, 0]);
	}

	[Fact]
	public void keysReachTheGame()
	{
		key(Key.W, true);
		Assert.Equal(0, run(0x6005, 0xE09E, 0x6101, 0x6201)[1]);
		key(Key.W, false);
		Assert.Equal(1, run(0xE09E, 0x6301)[3]);
		int pc = cpuTasks.PC;
		run(0xF40A);
		Assert.Equal(pc, cpuTasks.PC);
		key(Key.V, true);
		Assert.Equal(0xF, run(0xF40A)[4]);
	}

	[Fact]
	public void timersCountDown()
	{
		run(0x6003, 0xF015);
		cpuTasks.count();
		Assert.Equal(2, run(0xF107)[1]);
		Display.beep = sound.soundToByte();
		run(0x6002, 0xF018);
		sound.countAndPlay();
		Assert.Equal(1, cpuTasks.soundTimer);
		sound.countAndPlay();
		sound.countAndPlay();
		Assert.Equal(0, cpuTasks.soundTimer);
	}

	[Fact]
	public void settingsSavedForAGameReachTheEmulator()
	{
		string game = Path.Combine("cfgs", "Chip84DoallatorRoms", "A_GAME.cfg");
		MethodInfo param = typeof(Program).GetMethod("param", BindingFlags.NonPublic | BindingFlags.Static);
		try
		{
			win.files.init("A_GAME");
			Assert.True(File.Exists(game));
			win.files.cfgEmu["zoom"] = "1";
			win.files.save();
			win.files.init("A_GAME");
			Assert.Equal("1", win.files.cfgEmu["zoom"]);
			win.files.cfgEmu["zoom"] = "2";
			win.files.restore();
			Assert.Equal("1", win.files.cfgEmu["zoom"]);
			Program.path = Path.Combine("roms", "A_GAME.ch8");
			Assert.Equal("1", ((System.Collections.Hashtable)param.Invoke(null, null))["zoom"]);
			Program.path = "";
			Assert.Equal("0", ((System.Collections.Hashtable)param.Invoke(null, null))["zoom"]);
		}
		finally
		{
			File.Delete(game);
		}
	}
}
