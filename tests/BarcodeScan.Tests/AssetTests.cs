/*
 * Drives the asset-count module through the UI helper and checks the results. Menu resets the test
 * area, writes AssetCheck.txt with six-field records whose last field is the status, and opens
 * dlgAssetCheck. Each test then scans codes, presses keys or picks menu entries. It checks the
 * status text, the dialogs and messages seen in order, and the lines written back to the file.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>4-盘资产: counting, surplus assets and the four views.</summary>
	public class AssetTests
	{
		static dlgAssetCheck Menu(params string[] assets)
		{
			UI.Setup();
			UI.Data("AssetCheck.txt", assets);
			return UI.Open(new dlgAssetCheck());
		}

		[Fact]
		public void CountingMarksFoundAssetsAndChangesThem()
		{
			Menu("U|A1|Desk|R1|Li|盘亏", "U|A2|Chair|R1|Li|盘亏", "U|A3|Lamp|R2|Wang|盘亏");
			dlgAssetScanData f = UI.Open(new dlgAssetScanData());
			Assert.Equal("该资产盘实!", UI.Scan(f, "A2"));
			// After one scan, two of the three records are still 盘亏 and one is 盘实.
			Assert.Equal("总数=3 亏=2 实=1 盈=0", UI.Get<Label>(f, "lbStat").Text);
			Assert.Equal("该资产已盘查过!", UI.Scan(f, "A2"));
			Assert.Equal("在下载数据库中未找到该资产!", UI.Scan(f, "Z9"));
			Assert.Equal("条码为空，无法处理!", UI.Scan(f, ""));
			UI.Scan(f, "A2");
			// F1 opens dlgAssetAddData. The fifth edit box gets R9, and the final file shows that
			// value replacing A2's fourth field.
			List<string> seen = UI.Modal(() => UI.Key(f, Keys.F1), UI.Edit(Keys.F1, null, null, null, "R9"), UI.Answer("Ok"));
			Assert.Equal(new[] { "dlgAssetAddData", "资产变更成功!" }, seen);
			// Escape closes the form, and the file then holds the new status and place, as the
			// following assertion reads back.
			UI.Key(f, Keys.Escape);
			Assert.Equal(new[] { "U|A1|Desk|R1|Li|盘亏", "U|A2|Chair|R9|Li|盘实", "U|A3|Lamp|R2|Wang|盘亏" }, UI.Lines("AssetCheck.txt"));
		}

		[Fact]
		public void SurplusAssetIsAddedWithItsStatus()
		{
			dlgAssetCheck menu = Menu("U|A1|Desk|R1|Li|盘亏");
			// Entry 1 opens the add dialog. The new record keeps only the typed number and name,
			// with empty first, place and person fields and the status 盘盈.
			List<string> seen = UI.Modal(() => UI.Choose(menu, 1), UI.Edit(Keys.Enter, null, "A9", "Safe"), UI.Answer("Ok"));
			Assert.Equal("资产添加成功!", seen[1]);
			Assert.Equal(new[] { "U|A1|Desk|R1|Li|盘亏", "|A9|Safe|||盘盈" }, UI.Lines("AssetCheck.txt"));
		}

		[Fact]
		public void ViewsListAndCountEachStatus()
		{
			dlgAssetCheck menu = Menu("U|A1|Desk|R1|Li|盘亏", "U|A2|Chair|R1|Li|盘实", "U|A3|Lamp|R2|Wang|盘盈", "U|A4|Bin|R2|Wang|盘亏");
			List<string> views = new List<string>();
			// Entries 2 to 5 open the full list and the 盘亏, 盘实 and 盘盈 views. With the four records
			// here, the counts are 4, then 2, 1 and 1.
			for (int i = 2; i <= 5; i++)
				UI.Modal(() => UI.Choose(menu, i), f =>
				{
					views.Add(UI.Get<ListView>(f, "lvInfo").Items.Count + " " + UI.Get<Label>(f, "lbStatus").Text);
					UI.Click(f, "btnExit_Click");
				});
			Assert.Equal(new[] { "4 总数=4 亏=2 实=1 盈=1", "2 盘亏=2", "1 盘实=1", "1 盘盈=1" }, views);
		}

		[Fact]
		public void CountingStopsAtTheDemoLimit()
		{
			Menu("U|A1|Desk|R1|Li|盘亏");
			dlgAssetScanData f = UI.Open(new dlgAssetScanData());
			// All five scans count toward the limit, even the four repeats of an asset already
			// counted, so the sixth one draws the message.
			for (int i = 0; i < 5; i++)
				UI.Scan(f, "A1");
			List<string> seen = UI.Modal(() => UI.Scan(f, "A1"), UI.Answer("Ok"));
			Assert.Equal(new[] { "该功能模块未购买授权，演示扫描次数超出，无法继续操作！" }, seen);
			f.Close();
		}
	}
}
