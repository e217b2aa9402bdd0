/*
 * Covers direct counting (dlgDPDScan), counting against a reference list (dlgCPDScan), and stock
 * in and out through dlgStockInOut. Direct counting first asks for a stock and user, then adds or
 * updates records in DPDScan.txt. The reference forms look up a scanned code in their file and
 * write the entered quantity into its fourth field. Files are written when the form is left with
 * Escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>2-盘库存 and 3-出入库: direct and reference counts, stock in and out.</summary>
	public class StockTests
	{
		static readonly string Demo = "该功能模块未购买授权，演示扫描次数超出，无法继续操作！";


		/// <summary>Scans a code, then types a count and Enter in the count box.</summary>
		static string Count(Form f, string code, string count)
		{
			UI.Scan(f, code);
			UI.Set(f, "tbCount", count);
			UI.Key(f, Keys.Enter);
			return UI.Get<Label>(f, "lbStatus").Text;
		}

		[Fact]
		public void DirectCountAddsAndSumsPerWarehouse()
		{
			UI.Setup();
			UI.Data("DPDScan.txt", "C|40000|W1||");
			dlgDPDScan scan = UI.Open(new dlgDPDScan());
			UI.Set(scan, "tbUser", "U1");
			// Enter with an empty stock is refused with a message, and the count form does not
			// open.
			Assert.Equal(new[] { "仓库为空，请输入仓库!" }, UI.Modal(() => UI.Key(scan, Keys.Enter), UI.Answer("Ok")));

			UI.Set(scan, "tbStock", "W1");
			UI.Modal(() => UI.Key(scan, Keys.Enter), f =>
			{
				Assert.Equal("成功添加一条记录!", Count(f, "A", "1"));
				// Scanning a code already counted updates its record. A ends at 2, and C, which
				// started at 40000, ends at 40001.
				Assert.Equal("成功修改一条记录!", UI.Scan(f, "A"));
				Count(f, "B", "3");
				// A non-integer count is refused. The next valid count, 4, is then stored for D.
				Assert.Equal("请输入整数数量!", Count(f, "D", "x"));
				UI.Set(f, "tbCount", "4");
				UI.Key(f, Keys.Enter);
				Assert.Equal("成功修改一条记录!", Count(f, "C", "1"));
				UI.Key(f, Keys.Escape);
			});
			string[] lines = UI.Lines("DPDScan.txt");
			Assert.Equal(4, lines.Length);
			// The whole file is rewritten, so even the record read at start now carries user U1.
			Assert.StartsWith("C|40001|W1|U1|", lines[0]);
			Assert.StartsWith("A|2|W1|U1|", lines[1]);
			Assert.StartsWith("B|3|W1|U1|", lines[2]);
			Assert.StartsWith("D|4|W1|U1|", lines[3]);
		}

		[Fact]
		public void DirectCountTakesALongCountAsABarcodeAndStopsAtTheDemoLimit()
		{
			UI.Setup();
			dlgDPDScan scan = UI.Open(new dlgDPDScan());
			UI.Set(scan, "tbStock", "W1");
			List<string> seen = null;
			UI.Modal(() => UI.Key(scan, Keys.Enter), f =>
			{
				// A count this long goes back into the barcode box as a code, and no record is
				// made.
				Count(f, "A1", "12345");
				Assert.Equal("12345", UI.Get<TextBox>(f, "tbBarcode").Text);
				Assert.Equal(0, AssetData.m_txtScanFile.m_nRecordCount);
				for (int i = 1; i <= 5; i++)
					Count(f, "B" + i, "2");
				// Five records are allowed, and the sixth code is refused with the demo message.
				seen = UI.Modal(() => Count(f, "B6", "2"), UI.Answer("Ok"));
				UI.Key(f, Keys.Escape);
			});
			Assert.Equal(new[] { Demo }, seen);
			Assert.Equal(5, UI.Lines("DPDScan.txt").Length);
		}

		[Fact]
		public void ReferenceCountWritesTheCountedQuantity()
		{
			UI.Setup();
			UI.Data("CPDScan.txt", "A|Apple|5|", "B|Banana|2|", "C|Cherry|1|");
			dlgCPDScan f = UI.Open(new dlgCPDScan());
			// Scanning a known code opens the count dialog. The quantity entered, 7, goes into B's
			// fourth field while its stock of 2 stays.
			UI.Modal(() => UI.Scan(f, "B"), UI.Enter("tbCount", "7", "btnOK_Click"));
			Assert.Equal("在盘点单中未找到该记录!", UI.Scan(f, "Z"));
			UI.Key(f, Keys.Escape);
			Assert.Equal(new[] { "A|Apple|5|", "B|Banana|2|7", "C|Cherry|1|" }, UI.Lines("CPDScan.txt"));
		}

		[Fact]
		public void StockInSavesTheCountWhenLeaving()
		{
			UI.Setup();
			UI.Data("STIScan.txt", "A|Apple|5|", "B|Banana|2|", "C|Cherry|1|");
			// Entry 0 works on STIScan.txt and entry 1 on STOScan.txt.
			dlgStockInOut menu = UI.Open(new dlgStockInOut());
			string unknown = null;
			UI.Modal(() => UI.Choose(menu, 0), f =>
			{
				UI.Modal(() => UI.Scan(f, "C"), UI.Enter("tbCount", "5", "btnOK_Click"));
				unknown = UI.Scan(f, "Z");
				UI.Key(f, Keys.Escape);
			});
			Assert.Equal("在出入库单中未找到该记录!", unknown);
			Assert.Equal(new[] { "A|Apple|5|", "B|Banana|2|", "C|Cherry|1|5" }, UI.Lines("STIScan.txt"));
		}

		[Fact]
		public void StockOutAsksBeforeCountingOverTheStockAndRefusesText()
		{
			UI.Setup();
			UI.Data("STOScan.txt", "A|Apple|2|0");
			dlgStockInOut menu = UI.Open(new dlgStockInOut());
			List<string> refused = null, no = null, yes = null;
			UI.Modal(() => UI.Choose(menu, 1), f =>
			{
				// Counting 3 against a stock of 2 asks for confirmation after the count dialog. No
				// leaves the record unchanged, and Yes stores 3.
				no = UI.Modal(() => UI.Scan(f, "A"), c =>
				{
					// Text in the count box is refused, and the dialog stays open for another try.
					refused = UI.Modal(() => UI.Enter("tbCount", "abc", "btnOK_Click")(c), UI.Answer("Ok"));
					UI.Enter("tbCount", "3", "btnOK_Click")(c);
				}, UI.Answer("No"));
				Assert.Equal("A|Apple|2|0", AssetData.m_txtScanFile.GetRecord(0));
				yes = UI.Modal(() => UI.Scan(f, "A"), UI.Enter("tbCount", "3", "btnOK_Click"), UI.Answer("Yes"));
				UI.Key(f, Keys.Escape);
			});
			Assert.Equal(new[] { "请输入整数数量!" }, refused);
			Assert.Equal(new[] { "dlgInputCount", "实盘数量超出库存数量，是否继续？" }, no);
			Assert.Equal(no, yes);
			Assert.Equal(new[] { "A|Apple|2|3" }, UI.Lines("STOScan.txt"));
		}

		[Fact]
		public void StockInStopsAtTheDemoLimit()
		{
			UI.Setup();
			UI.Data("STIScan.txt", "A|Apple|5|");
			dlgStockInOut menu = UI.Open(new dlgStockInOut());
			List<string> seen = null;
			UI.Modal(() => UI.Choose(menu, 0), f =>
			{
				// Each of the five counts replaces the last, so 5 remains. The sixth scan is
				// refused before the count dialog opens.
				for (int i = 1; i <= 5; i++)
					UI.Modal(() => UI.Scan(f, "A"), UI.Enter("tbCount", i.ToString(), "btnOK_Click"));
				seen = UI.Modal(() => UI.Scan(f, "A"), UI.Answer("Ok"));
				UI.Key(f, Keys.Escape);
			});
			Assert.Equal(new[] { Demo }, seen);
			Assert.Equal(new[] { "A|Apple|5|5" }, UI.Lines("STIScan.txt"));
		}
	}
}
