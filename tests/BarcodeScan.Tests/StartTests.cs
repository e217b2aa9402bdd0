/*
 * Starts the main menu as the program does and checks what the user sees. Start resets the test
 * area, shows dlgMain and answers Ok to the licence message raised while showing it. The tests
 * then check the menu entries, the tip text, the about box and the exit question.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BarcodeScan.Tests
{
	/// <summary>The main menu as Program starts it, with its licence check and its entries.</summary>
	public class StartTests
	{
		static dlgMain Start(out System.Collections.Generic.List<string> seen)
		{
			UI.Setup();
			dlgMain main = new dlgMain();
			seen = UI.Modal(() => { main.Show(); Application.DoEvents(); }, UI.Answer("Ok"));
			return main;
		}


		[Fact]
		public void StartsWithSplashLicenceMessageAndMenu()
		{
			System.Collections.Generic.List<string> seen;
			dlgMain main = Start(out seen);
			Assert.Equal(new[] { "本程序未找到注册授权信息，无法在该设备上运行!" }, seen);
			// By the time the menu is up, no splash form is left visible.
			Assert.DoesNotContain(Application.OpenForms.OfType<dlgSplash>(), f => f.Visible);
			Assert.Equal("条码扫描系统", main.Text);
			ListView lv = UI.Get<ListView>(main, "lvMain");
			Assert.Equal(new[] { "1-序列号", "2-盘库存", "3-出入库", "4-盘资产", "5-用友U8", "6-设置", "7-关于", "8-退出" },
				lv.Items.Cast<ListViewItem>().Select(i => i.Text));
			// Selecting an entry shows its tip in lbTips.
			lv.Items[4].Selected = true;
			Assert.Equal("用友U8固定资产盘查程序", UI.Get<Label>(main, "lbTips").Text);
			Assert.False(AssetData.m_bRegKeySN);

			// Without a licence, entry 0 first warns that only demo use is possible and then opens
			// dlgSNScan.
			seen = UI.Modal(() => UI.Choose(main, 0), UI.Answer("Ok"), f => UI.Click(f, "btnExit_Click"));
			Assert.Equal(new[] { "该功能模块未购买授权，只能以演示模式进行操作！", "dlgSNScan" }, seen);
			main.Close();
		}

		[Fact]
		public void AboutShowsTheVersionAndExitAsksFirst()
		{
			System.Collections.Generic.List<string> seen;
			dlgMain main = Start(out seen);
			string version = null;
			UI.Modal(() => UI.Choose(main, 6), f =>
			{
				version = UI.Get<Label>(f, "lbVersion").Text + UI.Get<Label>(f, "lbTitle").Text;
				UI.Call(f, "dlgAbout_KeyDown", null, new KeyEventArgs(Keys.Escape));
			});
			Assert.Equal("版本 1.0.0.0条码扫描系统", version);

			// Exit asks first. No keeps the menu open, and Yes closes and disposes it.
			seen = UI.Modal(() => UI.Choose(main, 7), UI.Answer("No"));
			Assert.StartsWith("是否要退出", Assert.Single(seen));
			Assert.True(main.Visible);
			UI.Modal(() => UI.Choose(main, 7), UI.Answer("Yes"));
			Assert.True(main.IsDisposed);
		}
	}
}
