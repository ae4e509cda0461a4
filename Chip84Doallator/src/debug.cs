using System;
using System.Drawing;
using System.Windows.Forms;

namespace Chip84Doallator
{
	class debug : Form
	{
		private Label registers = new Label { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10) };
		private CheckBox pause = new CheckBox { Text = "Pause", Dock = DockStyle.Bottom };
		private Timer timer = new Timer { Interval = 200 };

		public debug()
		{
			Text = "Chip 8 - debug";
			Size = new Size(220, 400);
			Controls.Add(registers);
			Controls.Add(pause);
			pause.CheckedChanged += (sender, args) => Display.paused = pause.Checked;
			timer.Tick += (sender, args) =>
			{
				registers.Text = string.Format("PC {0:X3}\nI  {1:X3}\nDT {2}\nST {3}\n", cpuTasks.PC, cpuTasks.I, cpuTasks.delayTimer, cpuTasks.soundTimer);
				for (int i = 0; i < 16; i++)
					registers.Text += string.Format("V{0:X} {1:X2}\n", i, cpuTasks.V[i]);
			};
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			methods.start(true);
			timer.Start();
		}
	}
}
