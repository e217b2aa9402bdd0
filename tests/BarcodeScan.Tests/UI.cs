using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BarcodeScan;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BarcodeScan.Tests
{
	/// <summary>
	/// Drives the program's forms as a user would: the shipped settings in a fresh data folder,
	/// controls and handlers reached by name, and modal boxes answered from a timer.
	/// </summary>
	static class UI
	{
		public static string Dir;
		static dlgMain main;

		/// <summary>
		/// A fresh data folder holding the shipped settings, with every file name of AssetData
		/// pointed into it, and the demo counters back at 0.
		/// </summary>
		public static void Setup()
		{
			Dir = Path.Combine(Path.GetTempPath(), "bs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			string shipped = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(shipped, "Application")))
				shipped = Path.GetDirectoryName(shipped);
			foreach (string f in Directory.GetFiles(Path.Combine(shipped, "Application")))
				File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
			foreach (FieldInfo f in typeof(AssetData).GetFields(BindingFlags.Public | BindingFlags.Static))
				if (f.FieldType == typeof(string) && f.Name.EndsWith("FileName") && f.Name != "m_strIniFileProfileName")
					f.SetValue(null, Path.Combine(Dir, Path.GetFileName(((string)f.GetValue(null)).Replace('\\', '/'))));
			AssetData.m_strIniFileProfileName = Path.Combine(Dir, "BarcodeScanProfile.ini");
			if (main == null)
				main = new dlgMain();
			AssetData.m_iniFileProfile = new CIniFileProfile.CIniFileProfile(AssetData.m_strIniFileProfileName);
			AssetData.m_nU8Version = AssetData.U8_VER_125;
			AssetData.m_bRegKeySN = AssetData.m_bRegKeyPD = AssetData.m_bRegKeyST = AssetData.m_bRegKeyAC = AssetData.m_bRegKeyU8 = false;
			AssetData.m_nRegKeySN = AssetData.m_nRegKeyPD = AssetData.m_nRegKeyST = AssetData.m_nRegKeyAC = AssetData.m_nRegKeyU8 = 0;
		}

		public static string Data(string name, params string[] lines)
		{
			string path = Path.Combine(Dir, name);
			if (lines.Length > 0)
				File.WriteAllLines(path, lines);
			return path;
		}

		public static string[] Lines(string name)
		{
			return File.ReadAllLines(Path.Combine(Dir, name));
		}

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
		}

		public static void Set(Form f, string box, string text)
		{
			Get<Control>(f, box).Text = text;
		}

		/// <summary>Runs a button's click handler, as a tap on it does.</summary>
		public static void Click(Form f, string handler)
		{
			Call(f, handler, null, EventArgs.Empty);
		}

		/// <summary>Chooses an entry of a menu form, as a tap on it does.</summary>
		public static void Choose(Form menu, int item)
		{
			ListView lv = Get<ListView>(menu, "lvMain");
			lv.SelectedItems.Clear();
			lv.Items[item].Selected = true;
			Call(menu, "lvMain_Click", null, EventArgs.Empty);
		}

		/// <summary>
		/// In an add or change dialog, types each non-null value into the row of its index, then
		/// presses the key: F1 adds or changes, Enter asks first and is answered Yes.
		/// </summary>
		public static Action<Form> Edit(Keys key, params string[] values)
		{
			return f =>
			{
				ListView lv = Get<ListView>(f, "lvInfo");
				for (int i = 0; i < values.Length; i++)
				{
					if (values[i] == null)
						continue;
					lv.SelectedItems.Clear();
					lv.Items[i].Selected = true;
					Set(f, "tbFieldValue", values[i]);
				}
				if (key == Keys.Enter)
					Modal(() => Key(f, key), Answer("Yes"));
				else
					Key(f, key);
			};
		}

		/// <summary>Presses a key on a form; KeyPreview hands it to the form's KeyDown handler.</summary>
		public static void Key(Form f, Keys key)
		{
			Call(f, f.Name + "_KeyDown", null, new KeyEventArgs(key));
		}

		/// <summary>Scans a code into the barcode box, as a scanner that ends with Enter does, and
		/// returns the status line.</summary>
		public static string Scan(Form f, string code)
		{
			Set(f, "tbBarcode", code);
			Key(f, Keys.Enter);
			return Get<Label>(f, "lbStatus").Text;
		}

		/// <summary>Shows a form as its caller does, so that its Load runs.</summary>
		public static T Open<T>(T f) where T : Form
		{
			f.Show();
			Application.DoEvents();
			return f;
		}

		/// <summary>
		/// Answers the modal boxes that the action opens, one step each, in order, and returns the
		/// text of each box that a step was given. The splash is left to close by itself. Fails
		/// when a step was never reached, or when a box that no step answers stays open: that box
		/// is cancelled after three seconds so that the run goes on.
		/// </summary>
		public static List<string> Modal(Action action, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			List<string> seen = new List<string>();
			string unexpected = null;
			int waited = 0;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && !(f is dlgSplash))
						top = f;
				if (top == null)
					return;
				FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				string name = text != null ? (string)text.GetValue(top) : top.Name;
				if (queue.Count > 0)
				{
					seen.Add(name);
					queue.Dequeue()(top);
				}
				else if (++waited > 30)
				{
					unexpected = name;
					top.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			if (queue.Count != 0 || unexpected != null)
				throw new Exception(queue.Count + " modal steps not reached; saw: " + string.Join(" / ", seen.ToArray()) + "; left open: " + unexpected);
			return seen;
		}

		/// <summary>Answers a message box: "Yes", "No" or "Ok".</summary>
		public static Action<Form> Answer(string button)
		{
			return f => Call(f, button + "Click", null, EventArgs.Empty);
		}

		/// <summary>Types into a dialog's box and runs one of its handlers.</summary>
		public static Action<Form> Enter(string box, string text, string handler)
		{
			return f => { Set(f, box, text); Click(f, handler); };
		}

		[DllImport("libc")] static extern int dup(int fd);
		[DllImport("libc")] static extern int dup2(int fd, int fd2);
		[DllImport("libc")] static extern int close(int fd);

		/// <summary>What the native code writes to standard error while the action runs.</summary>
		public static string NativeStderr(Action action)
		{
			string path = Path.Combine(Dir, "stderr.txt");
			int saved = dup(2);
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				dup2(fs.SafeFileHandle.DangerousGetHandle().ToInt32(), 2);
				try
				{
					action();
				}
				finally
				{
					dup2(saved, 2);
					close(saved);
				}
			}
			return File.ReadAllText(path);
		}
	}
}
