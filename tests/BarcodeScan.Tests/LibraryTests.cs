/*
 * Pins down the shared helpers that the modules use. These are the text record file, ini reading
 * and writing, the field layout with its dictionaries, pipe-separated field handling, label-code
 * parsing and the U8 result file with its per-version prefix. Each test resets the test area with
 * UI.Setup where it touches files.
 */
using System;
using System.IO;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>The file, settings and record rules that every module rests on.</summary>
	public class LibraryTests
	{
		[Fact]
		public void TextFileReadsNonEmptyLinesAndWritesReplacedRecords()
		{
			UI.Setup();
			CTxtFile.CTxtFile txt = new CTxtFile.CTxtFile();
			// The empty and whitespace-only lines are skipped, which leaves two records with b|2
			// at index 1.
			txt.SetPath(UI.Data("t.txt", "a|1", "", "  ", "b|2"));
			txt.ReadFile();
			Assert.Equal(2, txt.m_nRecordCount);
			txt.SetRecord(1, "b|3");
			txt.AddRecord("c|4");
			txt.WriteFile();
			// WriteFile ends every record, including the last, with CRLF.
			Assert.Equal("a|1\r\nb|3\r\nc|4\r\n", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(UI.Dir, "t.txt"))));

			txt.Reset();
			txt.SetPath(Path.Combine(UI.Dir, "missing.txt"));
			// A missing file gives zero records rather than an error.
			txt.ReadFile();
			Assert.Equal(0, txt.m_nRecordCount);
		}

		[Fact]
		public void IniValuesArePerSectionAndEmptyOrZeroWhenAbsent()
		{
			UI.Setup();
			CIniFile.CIniFile ini = new CIniFile.CIniFile("");
			// Spaces around '=' are trimmed, so "Key = v1" reads as v1.
			ini.SetPath(UI.Data("x.ini", "[A]", "Key = v1", "N=7", "[B]", "Key=v2"));
			ini.ReadFile();
			Assert.Equal("v1", ini.GetValue("A", "Key"));
			Assert.Equal("v2", ini.GetValue("B", "Key"));
			Assert.Equal(7, ini.GetValueI("A", "N"));
			// A key that is absent from its section reads as an empty string, and as 0 through
			// GetValueI.
			Assert.Equal("", ini.GetValue("B", "N"));
			Assert.Equal(0, ini.GetValueI("B", "N"));
			ini.Reset();
			Assert.Equal("", ini.GetValue("A", "Key"));
		}

		[Fact]
		public void ProfileAddsOrReplacesTheKey()
		{
			UI.Setup();
			string path = UI.Data("p.ini", "[Other]", "Version=9");
			CIniFileProfile.CIniFileProfile profile = new CIniFileProfile.CIniFileProfile(path);
			// Writing into a missing section appends it at the end of the file. Writing the same
			// key again replaces its line. A new key goes after the existing keys of its section.
			profile.IniWriteValue("Settings", "Version", "3");
			profile.IniWriteValue("Settings", "Version", "4");
			profile.IniWriteValue("Settings", "Name", "x");
			Assert.Equal(new[] { "[Other]", "Version=9", "[Settings]", "Version=4", "Name=x" }, UI.Lines("p.ini"));
		}

		[Fact]
		public void FieldLayoutLoadsFileInfoFieldsAndDictionaries()
		{
			UI.Setup();
			// The dictionary file goes under /Application, where the layout looks up the file
			// named in a field line. The random name keeps test runs apart, and the finally block
			// deletes the file.
			string dict = "bs-test-" + Guid.NewGuid().ToString("N") + ".txt";
			Directory.CreateDirectory("/Application");
			File.WriteAllLines("/Application/" + dict, new[] { "W1|Main store|North", "W2|Spare store|South" });
			try
			{
				AssetData.m_FieldInfo.m_nFieldInfoType = 1;
				AssetData.m_FieldInfo.LoadCfgFile(UI.Data("d.ini", "[FileInfo]", "Barcode=1", "Count=2", "Stock=3", "Qty=4",
					"[FieldInfo]", "Field1=Barcode|条码|0|1|0|30||", "Field2=Count|数量|1|1|0|10||",
					"Field3=Stock|仓库|0|1|0|20|Stock|" + dict, "Field5=Lost|x|0|1|0|1||"));
				CFieldInfo fi = AssetData.m_FieldInfo;
				// Only Field1 to Field3 are counted; Field5 comes after the gap at Field4. For the
				// same reason Qty=4 points past the loaded fields and gives 0.
				Assert.Equal(3, fi.m_nFieldNumber);
				Assert.Equal(new[] { 1, 2, 3, 0 }, new[] { fi.m_nBarcodeField, fi.m_nCountField, fi.m_nStockField, fi.m_nQtyField });
				Assert.Equal("数量", fi.GetFieldTextFromName("Count"));
				// GetFieldFile returns -1 for a field with no dictionary. For the third field
				// (index 2) it returns the index of its dictionary, here 0.
				Assert.Equal(-1, fi.GetFieldFile(0));
				Assert.Equal(0, fi.GetFieldFile(2));
				// GetDictValue returns the second column of the matching dictionary line and
				// GetDictValue1 the third. An unknown code gives "".
				Assert.Equal("Spare store", fi.GetDictValue(0, "W2"));
				Assert.Equal("South", fi.GetDictValue1(0, "W2"));
				Assert.Equal("", fi.GetDictValue(0, "W3"));

				AssetData.m_txtScanFile.Reset();
				AssetData.m_txtScanFile.AddRecord("A|5|W1");
				// Each field name is paired with its value, the stock code is shown as its
				// dictionary text, and every pair ends in '|'. MakeScanRecord replaces field 1 of
				// record 0 with 6.
				Assert.Equal("Barcode|A|Count|5|Stock|Main store|", AssetData.MakeScanRecordInfo(0));
				Assert.Equal("A|6|W1", AssetData.MakeScanRecord(0, 1, "6"));
			}
			finally
			{
				File.Delete("/Application/" + dict);
			}
		}

		[Fact]
		public void SubStringsAreReadPastTheEndAndCombinedWithPadding()
		{
			// Fields are trimmed, and an index past the last field gives "".
			Assert.Equal("b", AssetData.ExtractSubString("a| b |c", 1, '|'));
			Assert.Equal("", AssetData.ExtractSubString("a|b", 5, '|'));
			Assert.Equal("a|x|c", AssetData.CombineSubString("x", "a|b|c", 1, '|'));
			// An index past the end is padded with empty fields. Index 4 on "a|b" adds fields 2
			// and 3 empty, giving a|b|||x.
			Assert.Equal("a|b|||x", AssetData.CombineSubString("x", "a|b", 4, '|'));
			Assert.Equal("a|b|x", AssetData.CombineSubString("x", "a|b", 2, '|'));
		}

		[Fact]
		public void LabelCodesAreParsedIntoNameValuePairs()
		{
			// A plain code becomes a single sAssetNum pair. Otherwise the names come before "@@@"
			// and the values after it, both split on "`@#". A name without a value, sDept here,
			// gets an empty value.
			Assert.Equal("sAssetNum|A-1", AssetData.ExtractBarcodeNew("A-1"));
			string info = AssetData.ExtractBarcodeNew("sAssetNum`@#sAssetName`@#sDept@@@A-2`@#Desk");
			Assert.Equal("sAssetNum|A-2|sAssetName|Desk|sDept||", info);
			Assert.Equal("A-2", AssetData.GetBarcodeInfo(info, "sAssetNum"));
			Assert.Equal("Desk", AssetData.GetBarcodeInfo(info, "sAssetName"));
			Assert.Equal("", AssetData.GetBarcodeInfo(info, "sOther"));
		}

		/// <summary>
		/// Version 12.5 writes each result line with a leading '|' and 10.1 writes none.
		/// InitUFIDAResultFile strips the prefix again, so the records read back unchanged.
		/// </summary>
		[Theory]
		[InlineData(AssetData.U8_VER_125, "|")]
		[InlineData(AssetData.U8_VER_101, "")]
		public void ResultFileRoundTripsThroughTheVersionPrefix(int version, string prefix)
		{
			UI.Setup();
			AssetData.m_nU8Version = version;
			string path = UI.Data("r.txt");
			AssetData.m_txtResultFile.Reset();
			AssetData.m_txtResultFile.AddRecord("P1|C1|A-1|桌子");
			AssetData.m_txtResultFile.AddRecord("P1|C1||椅子");
			AssetData.WriteUFIDAResultTxtFile(path);
			Assert.Equal(new[] { prefix + "P1|C1|A-1|桌子", prefix + "P1|C1||椅子" }, File.ReadAllLines(path));

			AssetData.InitUFIDAResultFile(path);
			Assert.Equal(2, AssetData.m_nResultRecord);
			Assert.Equal("P1|C1|A-1|桌子", AssetData.m_txtResultFile.GetRecord(0));
			Assert.Equal("P1|C1||椅子", AssetData.m_txtResultFile.GetRecord(1));

			// An empty result file loads zero records.
			AssetData.InitUFIDAResultFile(UI.Data("none.txt"));
			Assert.Equal(0, AssetData.m_nResultRecord);
		}
	}
}
