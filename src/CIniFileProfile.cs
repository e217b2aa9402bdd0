using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CIniFileProfile
{
	/// <summary>
	/// Writes keys into a settings file of [Section] headers and key=value lines.
	/// </summary>
	public class CIniFileProfile
	{
		private string m_strPath;

		public CIniFileProfile(string strFileName)
		{
			m_strPath = strFileName;
		}

		/// <summary>
		/// Replaces the key in the section, or adds it (and the section) when it is not there.
		/// </summary>
		public void IniWriteValue(string strSection, string strKey, string strValue)
		{
			List<string> lines = new List<string>();
			if (File.Exists(m_strPath))
			{
				lines.AddRange(File.ReadAllLines(m_strPath, Encoding.Default));
			}
			string strEntry = strKey + "=" + strValue;
			int nSection = lines.FindIndex(l => l.Trim() == "[" + strSection + "]");
			if (nSection == -1)
			{
				lines.Add("[" + strSection + "]");
				lines.Add(strEntry);
			}
			else
			{
				int i = nSection + 1;
				while (i < lines.Count && !lines[i].Trim().StartsWith("[") && !IsKey(lines[i], strKey))
				{
					i++;
				}
				if (i < lines.Count && IsKey(lines[i], strKey))
				{
					lines[i] = strEntry;
				}
				else
				{
					lines.Insert(i, strEntry);
				}
			}
			File.WriteAllBytes(m_strPath, Encoding.Default.GetBytes(String.Join("\r\n", lines.ToArray()) + "\r\n"));
		}

		private static bool IsKey(string strLine, string strKey)
		{
			int nPos = strLine.IndexOf('=');
			return nPos > 0 && strLine.Substring(0, nPos).Trim() == strKey;
		}
	}
}
