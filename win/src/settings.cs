using System.Collections;
using System.Windows.Forms;

namespace win
{
	internal class settings : Form
	{
		private DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
		
		public settings()
		{
			Text = "Settings";
			grid.Columns.Add("key", "Key");
			grid.Columns.Add("value", "Value");
			grid.Columns[0].ReadOnly = true;
			Button save = new Button { Text = "Save", Dock = DockStyle.Bottom };
			Button restore = new Button { Text = "Restore", Dock = DockStyle.Bottom };
			save.Click += (sender, args) => {
				foreach (DataGridViewRow row in grid.Rows) files.cfgEmu[row.Cells[0].Value] = row.Cells[1].Value;
				files.save();
			};
			restore.Click += (sender, args) => { files.restore(); fill(); };
			Controls.AddRange(new Control[] { grid, save, restore });
			fill();
		}
		
		private void fill()
		{
			grid.Rows.Clear();
			foreach (DictionaryEntry entry in files.cfgEmu) grid.Rows.Add(entry.Key, entry.Value);
		}
	}
}
