/*
 * Covers the U8 fixed-asset module. Menu writes three 46-field cards to UFIDACheck.txt and any
 * given results to UFIDAResult.txt, then opens dlgUFIDACheck. Counting appends found cards to the
 * result file with a status and time. Entry 1 adds surplus assets, entry 2 opens the views and
 * entry 3 clears the results.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>5-用友U8: counting into the result file, surplus, the views and clearing.</summary>
	public class UFIDATests
	{
		/// <summary>A 46-field card of version 12.5: number, asset number, name, place.</summary>
		static string Card(string asset, string name)
		{
			// The other fields are null, and string.Join writes them as empty fields.
			string[] f = new string[46];
			f[0] = "P1"; f[2] = asset; f[3] = name; f[6] = "R1";
			return string.Join("|", f);
		}

		static dlgUFIDACheck Menu(params string[] results)
		{
			UI.Setup();
			UI.Data("UFIDACheck.txt", Card("A-1", "Desk"), Card("A-2", "Chair"), Card("A-3", "Lamp"));
			// With no results the file is created empty.
			File.WriteAllText(UI.Data("UFIDAResult.txt"), string.Concat(results.Select(r => r + "\r\n")));
			return UI.Open(new dlgUFIDACheck());
		}

		static string[] Result(int line)
		{
			return UI.Lines("UFIDAResult.txt")[line].Split('|');
		}

		[Fact]
		public void CountingAddsFoundCardsToTheResultFile()
		{
			Menu();
			dlgUFIDAScanData f = UI.Open(new dlgUFIDAScanData());
			Assert.Equal("该资产盘实!", UI.Scan(f, "A-1"));
			// A label code is parsed, and its sAssetNum value A-2 is looked up.
			Assert.Equal("该资产盘实!", UI.Scan(f, "sAssetNum`@#sAssetName@@@A-2`@#Chair"));
			Assert.Equal("总数=3 亏=1 实=2 盈=0", UI.Get<Label>(f, "lbStat").Text);
			Assert.Equal("该资产已盘查过!", UI.Scan(f, "A-1"));
			// The sixteenth edit box gets R9 and the others stay unchanged.
			List<string> seen = UI.Modal(() => UI.Key(f, Keys.F1), UI.Edit(Keys.F1, new string[15].Concat(new[] { "R9" }).ToArray()), UI.Answer("Ok"));
			Assert.Equal("资产变更成功!", seen[1]);
			Assert.Equal("在下载数据库中未找到该资产!", UI.Scan(f, "A-9"));
			Assert.Equal("条码为空，无法处理!", UI.Scan(f, ""));
			UI.Key(f, Keys.Escape);

			// Only the two counted cards are written, and A-3 stays out of the result file.
			Assert.Equal(2, UI.Lines("UFIDAResult.txt").Length);
			string[] a1 = Result(0), a2 = Result(1);
			// Each line starts with the empty field of the 12.5 prefix, so card field n lands at
			// n+1. P1 is at 1, the asset number at 3 and the name at 4. Fields 12 to 14 hold 是,
			// the status and the time, and field 16 holds the edited value.
			Assert.Equal(new[] { "", "P1", "A-1", "Desk", "是", "盘实", "R9" }, new[] { a1[0], a1[1], a1[3], a1[4], a1[12], a1[13], a1[16] });
			Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", a1[14]);
			Assert.Equal(new[] { "A-2", "是", "盘实" }, new[] { a2[3], a2[12], a2[13] });
		}

		[Fact]
		public void SurplusAssetIsAddedWithoutAssetNumberAndCanBeBrowsed()
		{
			dlgUFIDACheck menu = Menu();
			// Surplus entry takes its name from the fourth edit box. The asset number stays empty.
			List<string> seen = UI.Modal(() => UI.Choose(menu, 1), UI.Edit(Keys.Enter, null, null, null, "Safe"), UI.Answer("Ok"));
			Assert.Equal("资产添加成功!", seen[1]);
			string[] added = Result(0);
			Assert.Equal(new[] { "", "Safe" }, new[] { added[3], added[4] });

			string view = null;
			// In the view menu, entry 3 is the surplus view and entry 4 leaves.
			UI.Modal(() => UI.Choose(menu, 2), b =>
			{
				UI.Modal(() => UI.Choose(b, 3), f =>
				{
					view = UI.Get<Label>(f, "lbStatus").Text;
					UI.Click(f, "btnExit_Click");
				});
				UI.Choose(b, 4);
			});
			Assert.Equal("盘盈总数=1", view);
		}

		[Fact]
		public void ViewsCountMissingRealAndSurplus()
		{
			// The total of 4 is the three cards plus one surplus. 盘亏 is 2, for A-2 and A-3, which
			// have no result.
			dlgUFIDACheck menu = Menu("|" + Card("A-1", "Desk"), "|" + Card("", "Safe"));
			List<string> views = new List<string>();
			UI.Modal(() => UI.Choose(menu, 2), b =>
			{
				for (int i = 0; i < 4; i++)
					UI.Modal(() => UI.Choose(b, i), f =>
					{
						views.Add(UI.Get<ListView>(f, "lvInfo").Items.Count + " " + UI.Get<Label>(f, "lbStatus").Text);
						UI.Click(f, "btnExit_Click");
					});
				UI.Choose(b, 4);
			});
			Assert.Equal(new[] { "4 总数=4 亏=2 实=1 盈=1", "2 盘亏总数=2", "1 盘实总数=1", "1 盘盈总数=1" }, views);
		}

		[Fact]
		public void ClearingEmptiesTheResultFile()
		{
			dlgUFIDACheck menu = Menu("|" + Card("A-1", "Desk"));
			// Clearing asks for confirmation and then reports. Yes leaves a zero-length file.
			UI.Modal(() => UI.Choose(menu, 3), UI.Answer("Yes"), UI.Answer("Ok"));
			Assert.Equal(0, new FileInfo(Path.Combine(UI.Dir, "UFIDAResult.txt")).Length);
		}
	}
}
