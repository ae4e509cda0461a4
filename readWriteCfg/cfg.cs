using System.Collections;
using System.IO;

namespace readWriteCfg
{
	// A cfg file is plain text, one key=value a line.
	public class cfg
	{
		public static Hashtable read(string path)
		{
			Hashtable table = new Hashtable();
			foreach (string line in File.ReadAllLines(path))
				if (line.Contains("="))
					table[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			return table;
		}

		public static void save(Hashtable table, string path)
		{
			using (StreamWriter writer = new StreamWriter(path))
				foreach (DictionaryEntry entry in table)
					writer.WriteLine(entry.Key + "=" + entry.Value);
		}
	}
}
