/*
 * Exercises the serial-number module. Each scan of a new code appends a record to SNScan.txt. The
 * record holds the code, the stock and user typed into the form, and a timestamp. Repeats and
 * empty codes are refused, and a sixth record is refused without a licence.
 */
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>1-序列号: serial numbers into SNScan.txt.</summary>
	public class SNScanTests
	{
		[Fact]
		public void SerialNumbersAreCollectedWithUserStockAndTime()
		{
			UI.Setup();
			dlgSNScan f = UI.Open(new dlgSNScan());
			UI.Set(f, "tbUser", "U1");
			UI.Set(f, "tbStock", "W1");
			foreach (string sn in new[] { "SN1", "SN2", "SN3" })
				Assert.Equal("成功添加一条记录!", UI.Scan(f, sn));
			Assert.Equal("该条码已扫描过!", UI.Scan(f, "SN2"));
			Assert.Equal("条码为空，无法处理!", UI.Scan(f, ""));
			Assert.Equal("记录总数[3]", UI.Get<Label>(f, "lbStat").Text);
			UI.Key(f, Keys.Escape);

			string[] lines = UI.Lines("SNScan.txt");
			Assert.Equal(3, lines.Length);
			// The record layout is serial number, stock, user and time as yyyy-MM-dd HH:mm:ss.
			Assert.Matches(@"^SN1\|W1\|U1\|\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", lines[0]);
			Assert.StartsWith("SN3|W1|U1|", lines[2]);
		}

		[Fact]
		public void SixthSerialNumberIsRefusedWithoutLicence()
		{
			UI.Setup();
			dlgSNScan f = UI.Open(new dlgSNScan());
			for (int i = 1; i <= 5; i++)
				UI.Scan(f, "SN" + i);
			// Five records are allowed. The sixth scan shows the message box, and no record is
			// added.
			System.Collections.Generic.List<string> seen = UI.Modal(() => UI.Scan(f, "SN6"), UI.Answer("Ok"));
			Assert.Equal(new[] { "该功能模块未购买授权，演示扫描次数超出，无法继续操作！" }, seen);
			Assert.Equal(5, AssetData.m_txtScanFile.m_nRecordCount);
			f.Close();
		}
	}
}
