/*
 * Checks the settings menu. Entry 0 sets the clock from separate date and time pickers. Entry 1
 * chooses the U8 version, which is kept in AssetData, written to BarcodeScanProfile.ini and used
 * to load that version's layout.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>6-设置: the clock and the U8 version.</summary>
	public class SettingsTests
	{

		[Fact]
		public void ClockIsSetToTheChosenMomentInUtc()
		{
			UI.Setup();
			dlgOption option = UI.Open(new dlgOption());
			DateTime local = new DateTime(2026, 3, 1, 7, 30, 15);
			string printed = UI.NativeStderr(() => UI.Modal(() => UI.Choose(option, 0), f =>
			{
				// Only the date part of dtpDate and the time part of dtpTime reach the clock, as
				// the expected value shows. Noon and the year 2000 are there only to differ from
				// the true moment.
				UI.Get<DateTimePicker>(f, "dtpDate").Value = local.Date.AddHours(12);
				UI.Get<DateTimePicker>(f, "dtpTime").Value = new DateTime(2000, 1, 1) + local.TimeOfDay;
				UI.Click(f, "btnOK_Click");
			}));
			// The clock call receives UTC, so the local offset for that moment is subtracted.
			DateTime utc = local - TimeZoneInfo.Local.GetUtcOffset(local);
			Assert.Equal("SetSystemTime " + utc.ToString("yyyy-MM-dd HH:mm:ss") + " UTC\n", printed);

			// Escape leaves without setting the clock, so nothing is printed.
			printed = UI.NativeStderr(() => UI.Modal(() => UI.Choose(option, 0),
				f => UI.Call(f, "dlgDateTime_KeyDown", null, new KeyEventArgs(Keys.Escape))));
			Assert.Equal("", printed);
		}

		[Fact]
		public void ChosenU8VersionIsKeptAndLoadsItsLayout()
		{
			UI.Setup();
			dlgOption option = UI.Open(new dlgOption());
			UI.Modal(() => UI.Choose(option, 1), f =>
			{
				// After Setup the stored version is 12.5, and the list starts on that entry.
				Assert.Equal(AssetData.U8_VER_125, UI.Get<ListBox>(f, "lbVersion").SelectedIndex);
				UI.Get<ListBox>(f, "lbVersion").SelectedItem = "11.1";
				UI.Click(f, "btnOK_Click");
			});
			Assert.Equal(AssetData.U8_VER_111, AssetData.m_nU8Version);
			// 11.1 is the fifth list entry, so index 4 is saved.
			Assert.Equal(new[] { "[Settings]", "Version=4" }, UI.Lines("BarcodeScanProfile.ini"));
			// Opening dlgUFIDACheck loads the layout of the version now stored, which for 11.1
			// gives 43 scan fields.
			UI.Open(new dlgUFIDACheck()).Close();
			Assert.Equal(43, AssetData.m_nScanField);

			// Exit after picking 8.72 keeps the earlier version.
			UI.Modal(() => UI.Choose(option, 1), UI.Enter("lbVersion", "8.72", "btnExit_Click"));
			Assert.Equal(AssetData.U8_VER_111, AssetData.m_nU8Version);
		}
	}
}
