/*
 * Drives a shown WizardControl through button clicks. The tests check the current page, the calls
 * each TestPage records and the control's child controls found by name. The tests cover start
 * order, pages refusing to leave, Finish against Quit, button changes, state selection, cancelled
 * page loads and styling, and each one disposes its form at the end.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Syvetix.WizardControl.Tests
{
	public class WizardControlTests
	{
		[Fact]
		public void StartShowsPrependsThenFirstPage()
		{
			TestPage pre=new TestPage("pre"),first=new TestPage("first");
			TestFactory f=new TestFactory(new WizardState(),first,new TestPage("second"));
			f.Prepends=new WizardPage[] { pre };
			WizardControl wc=Wizard.Show();
			wc.Start(f);
			Assert.Same(pre,wc.CurrentPage);
			Assert.Same(wc,pre.WizardControl);
			Assert.Equal("pre title",Wizard.Find(wc,"title").Text);
			Assert.Equal("pre description",Wizard.Find(wc,"description").Text);
			// The history is empty on the first page, so Prev is disabled.
			Assert.False(Wizard.Find(wc,"Prev").Enabled);
			// Processing messages lets the page paint, which runs its delayed action after its
			// setup.
			Application.DoEvents();
			Assert.Equal(new string[] { "setup None","delayed" },pre.Calls.ToArray());

			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(first,wc.CurrentPage);
			Assert.Equal("first title",wc.WizTitle);
			Assert.True(Wizard.Find(wc,"Prev").Enabled);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void NextAndPrevAskThePage()
		{
			TestPage a=new TestPage("a"),b=new TestPage("b");
			WizardControl wc=Wizard.Show();
			wc.Start(new TestFactory(new WizardState(),a,b));
			a.CanLeave=false;
			// The refused move leaves page a shown and skips its page action.
			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(a,wc.CurrentPage);
			Assert.DoesNotContain("action Forward",a.Calls);

			a.CanLeave=true;
			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(b,wc.CurrentPage);
			Assert.Contains("action Forward",a.Calls);
			// The factory has no page after b, so Next keeps b shown.
			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(b,wc.CurrentPage);

			b.Calls.Clear();
			Wizard.Click(wc,WizardButton.Prev);
			Assert.Same(a,wc.CurrentPage);
			// Without NotifyOnBackwards, going back neither asks b nor runs its page action.
			Assert.Empty(b.Calls);
			Assert.Contains("setup Backward",a.Calls);

			Wizard.Click(wc,WizardButton.Next);
			b.NotifyOnBackwards=true;
			b.CanLeave=false;
			// With NotifyOnBackwards set, b's refusal blocks the backward move.
			Wizard.Click(wc,WizardButton.Prev);
			Assert.Same(b,wc.CurrentPage);
			b.CanLeave=true;
			Wizard.Click(wc,WizardButton.Prev);
			Assert.Same(a,wc.CurrentPage);
			Assert.Contains("action Backward",b.Calls);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void FinishSavesAndQuitDoesNot()
		{
			string appdata=Wizard.TempAppData();
			string file=Wizard.StateFile(appdata,typeof(TestState));
			ArrayList finished=new ArrayList();
			TestPage last=new TestPage("last");
			last.DisplayButtons=WizardButtonSets.StandardButtonsWithFinish;
			// With CanLeave false, the first Finish click raises no event and writes no file.
			last.CanLeave=false;
			WizardControl wc=Wizard.Show();
			wc.WizardFinish+=delegate(object sender, WizardButton wb) { finished.Add(wb); };
			wc.Start(new TestFactory(new TestState() { Persist=true },last));
			Wizard.Click(wc,WizardButton.Finish);
			Assert.Empty(finished);

			last.CanLeave=true;
			Wizard.Click(wc,WizardButton.Finish);
			Assert.Equal(new object[] { WizardButton.Finish },finished.ToArray());
			// The state file exists because the state was created with Persist set.
			Assert.True(System.IO.File.Exists(file));

			System.IO.File.Delete(file);
			finished.Clear();
			// The bar holds only the displayed buttons, so Quit has to be displayed for
			// Wizard.Click to find it.
			last.DisplayButtons=WizardButtonSets.StandardButtons;
			Wizard.Click(wc,WizardButton.Quit);
			Assert.Equal(new object[] { WizardButton.Quit },finished.ToArray());
			// Quit takes the control's default branch, which raises the event without saving.
			Assert.False(System.IO.File.Exists(file));
			wc.FindForm().Dispose();
		}

		[Fact]
		public void PageChangesButtons()
		{
			TestPage a=new TestPage("a");
			ArrayList changes=new ArrayList();
			WizardControl wc=Wizard.Show();
			wc.ButtonChange+=delegate(object sender, WizardButton wb, WizardButtonState bs) { changes.Add(wb+" "+bs.Enabled); };
			wc.Start(new TestFactory(new WizardState(),a));
			a.WizButtonsDisableNext();
			Assert.False(Wizard.Find(wc,"Next").Enabled);
			// WizButtonsDisableNext goes through ChangeButton, which raises one ButtonChange for
			// Next.
			Assert.Equal(new object[] { "Next False" },changes.ToArray());

			a.DisplayButtons=new WizardButton[] { WizardButton.Help,WizardButton.Cancel };
			Control bar=Wizard.Find(wc,"buttonbar");
			Assert.Equal(2,bar.Controls.Count);
			// The bar flows right to left, so Help, first in the array, sits to the right of
			// Cancel.
			Assert.True(Wizard.Find(wc,"Help").Left>Wizard.Find(wc,"Cancel").Left);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void StateNamePicksAdditionalState()
		{
			TestState main=new TestState();
			OtherState other=new OtherState();
			TestPage a=new TestPage("a"),b=new TestPage("b");
			// b's StateName selects the additional state of that type name, and the null entry is
			// skipped.
			b.StateName="OtherState";
			TestFactory f=new TestFactory(main,a,b);
			f.Additional=new WizardState[] { null,other };
			WizardControl wc=Wizard.Show();
			wc.Start(f);
			Assert.Same(main,a.State);
			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(other,b.State);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void CancelledPageLoadKeepsPage()
		{
			TestPage a=new TestPage("a"),b=new TestPage("b");
			WizardControl wc=Wizard.Show();
			// Only forward loads are cancelled. Start loads with the direction None, so page a
			// still appears.
			wc.PageLoad+=delegate(object sender, PageLoadEventArgs e) { e.Cancel=e.Direction==NavigationDirection.Forward; };
			wc.Start(new TestFactory(new WizardState(),a,b));
			Wizard.Click(wc,WizardButton.Next);
			Assert.Same(a,wc.CurrentPage);
			// Cancelling happens before WizRegisterControl, so b is never registered.
			Assert.Null(b.WizardControl);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void RefreshPageShowsPageStyle()
		{
			TestPage plain=new TestPage("plain"),skinned=new TestPage("skinned");
			skinned.PageLayout=WizardPageLayout.Split;
			WizardControl wc=Wizard.Show();
			wc.Start(new TestFactory(new WizardState(),plain,skinned));
			Control header=Wizard.Find(wc,"header"),title=Wizard.Find(wc,"title"),split=Wizard.Find(wc,"split");
			Control navigation=Wizard.Find(wc,"navigation"),thumbnail=Wizard.Find(wc,"thumbnail");
			// These defaults are recorded to check that going back to the plain page restores
			// them.
			Color heading=header.BackColor,nav=navigation.BackColor;
			Font font=title.Font;
			Assert.False(split.Visible);

			Wizard.Click(wc,WizardButton.Next);
			WizardPageStyle style=new WizardPageStyle();
			style.HeadingColor=Color.Navy;
			style.NavColor=Color.Gray;
			style.DecorColor=Color.Green;
			style.TitleColor=Color.Yellow;
			style.TitleFont=new Font(FontFamily.GenericSerif,14);
			style.PercentSplit=25;
			style.Thumbnail=new Bitmap(8,8);
			style.ThumbnailOrientation=Orientation.BottomLeft;
			skinned.ApplySkin(style);
			Assert.Equal(Color.Navy,header.BackColor);
			Assert.Equal(Color.Gray,navigation.BackColor);
			Assert.Equal(Color.Yellow,title.ForeColor);
			Assert.Same(style.TitleFont,title.Font);
			Assert.True(split.Visible);
			Assert.Equal(Color.Green,split.BackColor);
			// 25 percent of the control's width, with the same rounding as RefreshPage.
			Assert.Equal((int)(wc.Width*0.25),split.Width);
			Assert.True(split.Right<=header.Left);
			// BottomLeft places the thumbnail in the navigation bar, docked left.
			Assert.Same(navigation,thumbnail.Parent);
			Assert.Equal(DockStyle.Left,thumbnail.Dock);

			Wizard.Click(wc,WizardButton.Prev);
			// The plain page's empty heading color, null font and missing thumbnail bring back the
			// control's own look.
			Assert.Equal(heading,header.BackColor);
			Assert.Equal(nav,navigation.BackColor);
			Assert.Equal(font,title.Font);
			Assert.False(split.Visible);
			Assert.False(thumbnail.Visible);
			wc.FindForm().Dispose();
		}
	}
}
