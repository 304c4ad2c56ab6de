// The recent-files list that the suite's programs (005, 006, 007) share: at most nine paths, the
// most recent first, kept per program (the entry assembly's name) in a text file under the user's
// application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Tools
{
	public static class RecentsManager
	{
		private const int MaxRecents = 9;

		/// <summary>
		/// Raised after each change; the sender is the new list (List&lt;string&gt;), not the manager.
		/// </summary>
		public static event EventHandler OnRecentsUpdate;

		private static string prvStoreFile
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				string program = entry != null ? entry.GetName().Name : "Recents";
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evteria"), program + ".recents.txt");
			}
		}

		public static List<string> GetRecents()
		{
			List<string> recents = new List<string>();
			if (File.Exists(prvStoreFile))
			{
				foreach (string line in File.ReadAllLines(prvStoreFile))
				{
					if (line.Length > 0 && recents.Count < MaxRecents)
						recents.Add(line);
				}
			}
			return recents;
		}

		/// <summary>Puts the path first; an entry already listed moves up, the tenth drops off.</summary>
		public static void AddRecent(string path)
		{
			List<string> recents = GetRecents();
			recents.RemoveAll(r => string.Equals(r, path, StringComparison.OrdinalIgnoreCase));
			recents.Insert(0, path);
			if (recents.Count > MaxRecents)
				recents.RemoveRange(MaxRecents, recents.Count - MaxRecents);
			prvSave(recents);
		}

		public static void RemoveRecent(string path)
		{
			List<string> recents = GetRecents();
			recents.RemoveAll(r => string.Equals(r, path, StringComparison.OrdinalIgnoreCase));
			prvSave(recents);
		}

		public static bool PathExistInRecents(string path)
		{
			return GetRecents().Exists(r => string.Equals(r, path, StringComparison.OrdinalIgnoreCase));
		}

		private static void prvSave(List<string> recents)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(prvStoreFile));
			File.WriteAllLines(prvStoreFile, recents.ToArray());
			if (OnRecentsUpdate != null)
				OnRecentsUpdate(new List<string>(recents), EventArgs.Empty);
		}
	}
}
