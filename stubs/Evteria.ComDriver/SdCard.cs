// Stand-in for the controller's communication library (Evteria.ComDriver): the controller's SD card and
// the link-level requests on a PLC (abort, disconnect, keep-alive). The card is a local folder named by
// the environment variable EVTERIA_SD_CARD (default: "Evteria SD Card" in the user's documents); SD
// lists, reads, writes and deletes the files there in chunks, reporting progress after each one, and a
// request stops at the next chunk once the PLC is told to abort.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evteria.ComDriver
{
	public delegate void ProgressStatusChangedDelegate(RequestProgress requestProgress);

	public class RequestProgress
	{
		public enum en_NotificationType { Range, Step, Final }

		public en_NotificationType NotificationType { get; internal set; }
		public int Minimum { get; internal set; }
		public int Maximum { get; internal set; }
		public int Value { get; internal set; }
		public string Text { get; internal set; }
	}

	public partial class PLC
	{
		public delegate void AbortCompletedDelegate();

		/// <summary>Raised once an abort has stopped the running request, or at once when none runs.</summary>
		public event AbortCompletedDelegate EventAbortCompleted;

		private SD m_SD;
		private readonly object m_RequestLock = new object();
		private int m_RunningRequests;
		private volatile bool m_Aborting;

		public SD SD
		{
			get
			{
				lock (m_RequestLock)
				{
					if (m_SD == null) m_SD = new SD(this);
					return m_SD;
				}
			}
		}

		public Channel PLCChannel { get; internal set; }
		public int UnitId { get; internal set; }
		public string PlcName { get; internal set; }

		public void Abort()
		{
			lock (m_RequestLock)
			{
				if (m_RunningRequests > 0)
				{
					m_Aborting = true;
					return;
				}
			}
			if (EventAbortCompleted != null) EventAbortCompleted();
		}

		public void Disconnect()
		{
			if (PLCChannel != null) PLCChannel.Disconnect();
		}

		/// <summary>Sends a command line to the controller (the explorer's keep-alive sends "ID").</summary>
		public void SendString(string text)
		{
			BeginRequest();
			EndRequest();
		}

		internal void BeginRequest()
		{
			if (PLCChannel == null || !PLCChannel.Connected)
				throw new ComDriveExceptions("The PLC is not connected", ComDriveExceptions.ComDriveException.NotConnected);
			lock (m_RequestLock) m_RunningRequests++;
		}

		internal void CheckAbort()
		{
			if (m_Aborting)
				throw new ComDriveExceptions("Request stopped, the PLC is still aborting", ComDriveExceptions.ComDriveException.RequestAborted);
		}

		internal void EndRequest()
		{
			bool aborted;
			lock (m_RequestLock)
			{
				m_RunningRequests--;
				aborted = m_Aborting && m_RunningRequests == 0;
				if (aborted) m_Aborting = false;
			}
			if (aborted && EventAbortCompleted != null) EventAbortCompleted();
		}
	}

	public partial class SD
	{
		public enum SdFolder
		{
			Error, Evteria, Log,
			Files, Files_Excel, Files_Tables, Files_Messages, Files_Paths,
			Other, Other_Excel, Other_Tables, Other_Messages, Other_Paths,
			Backup, Programs,
			Sc_Target, Sc_Target_Full, Sc_Target_UIs, Sc_Target_Scripts, Sc_Target_Applications,
			Sc_Source, Sc_Other
		}

		public class Folder
		{
			public string Name { get; set; } = "";
			public DateTime DateModified { get; set; }
			public List<Folder> Folders { get; set; } = new List<Folder>();
			public List<File> Files { get; set; } = new List<File>();
		}

		public class File
		{
			public string Name { get; set; }
			public uint Size { get; set; }
			public DateTime DateModified { get; set; }
		}

		public const string CardFolderVariable = "EVTERIA_SD_CARD";
		private const int ChunkSize = 1024;
		private static readonly string[] s_ParentFolders = { "Files", "Other", "Sc_Target" };

		/// <summary>The local folder that holds the card's files.</summary>
		public static string CardFolder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable(CardFolderVariable);
				if (string.IsNullOrEmpty(folder))
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Evteria SD Card");
				return folder;
			}
		}

		private readonly PLC m_Plc;

		internal SD(PLC plc)
		{
			m_Plc = plc;
		}

		/// <summary>The card path of a folder ("Files\Excel"); "" for the whole card (Error or an unnamed value).</summary>
		public static string GetSdFolderAsString(SdFolder folder)
		{
			if (folder == SdFolder.Error || !Enum.IsDefined(typeof(SdFolder), folder))
				return "";
			string name = folder.ToString();
			foreach (string parent in s_ParentFolders)
			{
				if (name.StartsWith(parent + "_"))
					return parent + "\\" + name.Substring(parent.Length + 1);
			}
			return name;
		}

		public static SdFolder GetSdFolderFromString(string path)
		{
			foreach (SdFolder folder in Enum.GetValues(typeof(SdFolder)))
			{
				if (folder != SdFolder.Error && string.Equals(GetSdFolderAsString(folder), path, StringComparison.OrdinalIgnoreCase))
					return folder;
			}
			return SdFolder.Error;
		}

		/// <summary>Lists the whole card.</summary>
		public Folder Dir(ProgressStatusChangedDelegate progress)
		{
			return Dir("", "*.*", true, progress);
		}

		public Folder Dir(SdFolder folder, string filter, bool recursive, ProgressStatusChangedDelegate progress)
		{
			return Dir(GetSdFolderAsString(folder), filter, recursive, progress);
		}

		public Folder Dir(string path, string filter, bool recursive, ProgressStatusChangedDelegate progress)
		{
			string localPath = cardPath(path);
			m_Plc.BeginRequest();
			try
			{
				if (!Directory.Exists(localPath))
					throw new ComDriveExceptions("Folder not found on SD: " + path, ComDriveExceptions.ComDriveException.FileError);
				int total = recursive ? Directory.GetDirectories(localPath, "*", SearchOption.AllDirectories).Length + 1 : 1;
				int listed = 0;
				report(progress, RequestProgress.en_NotificationType.Range, total, 0, "Listing " + path);
				Folder result = list(new DirectoryInfo(localPath), filter, recursive, progress, total, ref listed);
				if (path == "")
					result.Name = "";
				report(progress, RequestProgress.en_NotificationType.Final, total, total, "");
				return result;
			}
			finally
			{
				m_Plc.EndRequest();
			}
		}

		/// <summary>Copies the card file cardDir\fileName into localDir; resume carries on from the local file's length.</summary>
		public void ReadFile(string cardDir, string fileName, string localDir, bool resume, ProgressStatusChangedDelegate progress)
		{
			string source = Path.Combine(cardPath(cardDir), fileName);
			string target = Path.Combine(localDir.Replace('\\', Path.DirectorySeparatorChar), fileName);
			m_Plc.BeginRequest();
			try
			{
				if (!System.IO.File.Exists(source))
					throw new ComDriveExceptions("File not found on SD: " + fileName, ComDriveExceptions.ComDriveException.FileError);
				using (FileStream from = new FileStream(source, FileMode.Open, FileAccess.Read))
				using (FileStream to = new FileStream(target, resume ? FileMode.Append : FileMode.Create, FileAccess.Write))
				{
					from.Position = Math.Min(to.Length, from.Length);
					copy(from, to, "Reading " + fileName, progress);
				}
			}
			finally
			{
				m_Plc.EndRequest();
			}
		}

		public void WriteFile(SdFolder folder, string fileName, byte[] data, ProgressStatusChangedDelegate progress)
		{
			if (GetSdFolderAsString(folder) == "")
				throw new ComDriveExceptions("Unknown SD folder: " + folder, ComDriveExceptions.ComDriveException.FileError);
			string localPath = cardPath(GetSdFolderAsString(folder));
			m_Plc.BeginRequest();
			try
			{
				Directory.CreateDirectory(localPath);
				using (MemoryStream from = new MemoryStream(data))
				using (FileStream to = new FileStream(Path.Combine(localPath, fileName), FileMode.Create, FileAccess.Write))
				{
					copy(from, to, "Writing " + fileName, progress);
				}
			}
			finally
			{
				m_Plc.EndRequest();
			}
		}

		public void DeleteFile(string cardDir, string fileName, ProgressStatusChangedDelegate progress)
		{
			string file = Path.Combine(cardPath(cardDir), fileName);
			m_Plc.BeginRequest();
			try
			{
				m_Plc.CheckAbort();
				if (!System.IO.File.Exists(file))
					throw new ComDriveExceptions("File not found on SD: " + fileName, ComDriveExceptions.ComDriveException.FileError);
				report(progress, RequestProgress.en_NotificationType.Range, 1, 0, "Deleting " + fileName);
				System.IO.File.Delete(file);
				report(progress, RequestProgress.en_NotificationType.Final, 1, 1, "Deleting " + fileName);
			}
			finally
			{
				m_Plc.EndRequest();
			}
		}

		private static string cardPath(string path)
		{
			return Path.Combine(CardFolder, path.Trim('\\').Replace('\\', Path.DirectorySeparatorChar));
		}

		private Folder list(DirectoryInfo dir, string filter, bool recursive, ProgressStatusChangedDelegate progress, int total, ref int listed)
		{
			m_Plc.CheckAbort();
			Folder folder = new Folder { Name = dir.Name, DateModified = dir.LastWriteTime };
			foreach (FileInfo file in dir.GetFiles(filter).OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase))
				folder.Files.Add(new File { Name = file.Name, Size = (uint)file.Length, DateModified = file.LastWriteTime });
			listed++;
			report(progress, RequestProgress.en_NotificationType.Step, total, listed, "Listing " + dir.Name);
			foreach (DirectoryInfo sub in dir.GetDirectories().OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase))
			{
				folder.Folders.Add(recursive ? list(sub, filter, true, progress, total, ref listed) : new Folder { Name = sub.Name, DateModified = sub.LastWriteTime });
			}
			return folder;
		}

		private void copy(Stream from, Stream to, string text, ProgressStatusChangedDelegate progress)
		{
			int length = (int)from.Length;
			report(progress, RequestProgress.en_NotificationType.Range, length, (int)from.Position, text);
			byte[] buffer = new byte[ChunkSize];
			int count;
			while ((count = from.Read(buffer, 0, buffer.Length)) > 0)
			{
				m_Plc.CheckAbort();
				to.Write(buffer, 0, count);
				report(progress, RequestProgress.en_NotificationType.Step, length, (int)from.Position, text);
			}
			report(progress, RequestProgress.en_NotificationType.Final, length, length, text);
		}

		private static void report(ProgressStatusChangedDelegate progress, RequestProgress.en_NotificationType type, int maximum, int value, string text)
		{
			if (progress != null)
				progress(new RequestProgress { NotificationType = type, Minimum = 0, Maximum = maximum, Value = value, Text = text });
		}
	}
}
