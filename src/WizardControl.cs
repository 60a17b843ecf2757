/*
 * Hosts the pages that an IWizardFactory hands out and moves between them when the buttons are
 * clicked. The pages sit in a content panel between a header and a button bar. Start shows the
 * factory's prepended pages first, and Next steps through them before asking the factory for the
 * page after the current one, by its Name. Each forward move pushes the page being left onto a
 * history stack, and Prev returns to the top page on that stack. Every page shown is registered,
 * given the state its StateName selects, styled by RefreshPage and set up, and its delayed action
 * runs at its first paint.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Syvetix.WizardControl.WizardFactories;

namespace Syvetix.WizardControl
{
	/// <summary>
	/// Shows the WizardPages that a wizard factory hands out, under a header with the page's title and
	/// description and above a bar with the page's buttons.
	/// </summary>
	public class WizardControl : System.Windows.Forms.UserControl
	{
		public event PageLoadDelegate PageLoad;
		public event ButtonChangeDelegate ButtonChange;
		public event WizardFinishDelegate WizardFinish;

		private IWizardFactory factory=null;
		/// <summary>
		/// Set by Start. Next uses it to tell prepended pages apart from the factory's own pages.
		/// </summary>
		private WizardPage[] prepends=null;
		private WizardPage current=null;
		/// <summary>
		/// Pages left by forward moves. The top entry is the page Prev goes back to, and Prev is
		/// enabled only while the stack is not empty.
		/// </summary>
		private Stack history=new Stack();

		private Panel header,content,navigation,split;
		private Label title,description;
		private Font titleFont;
		private PictureBox thumbnail;
		private FlowLayoutPanel buttonbar;
		/// <summary>
		/// Indexed by the int value of WizardButton. Each button's Name, text and Tag come from
		/// that value, and click handling and lookups by name depend on this.
		/// </summary>
		private Button[] buttons=new Button[6];

		public WizardControl()
		{
			InitializeComponent();
		}

		public string WizTitle
		{
			get { return title.Text; }
			set { title.Text=value; }
		}

		public string WizDescription
		{
			get { return description.Text; }
			set { description.Text=value; }
		}

		public WizardPage CurrentPage
		{
			get { return current; }
		}

		/// <summary>
		/// Shows the factory's prepended pages, then its first page.
		/// </summary>
		public void Start(IWizardFactory factory)
		{
			this.factory=factory;
			history.Clear();
			factory.GetNext("");
			prepends=factory.GetPrepends();
			// The direction None leaves the history empty, so Prev starts disabled.
			if (prepends.Length>0) { ShowPage(prepends[0],NavigationDirection.None); }
			else { ShowPage(factory.GetFirst(),NavigationDirection.None); }
		}

		/// <summary>
		/// Shows the current page's title, description, buttons, layout and style.  An empty color,
		/// a null font or a null image keeps the control's own look.
		/// </summary>
		public void RefreshPage()
		{
			WizTitle=current.WizTitle;
			WizDescription=current.WizDescription;
			WizardButton[] display=current.DisplayButtons;
			// A page that sets no buttons gets StandardButtons.
			if (display==null) { display=WizardButtonSets.StandardButtons; }
			buttonbar.Controls.Clear();
			// The bar flows right to left, so the first button in the array sits rightmost. For
			// example, {Help, Cancel} puts Help to the right of Cancel.
			foreach (WizardButton wb in display) { buttonbar.Controls.Add(buttons[(int)wb]); }

			header.Visible=current.PageLayout!=WizardPageLayout.None;
			split.Visible=current.PageLayout==WizardPageLayout.Split;
			// Gives the split panel's width as a share of the control's width. For example, a
			// width of 500 and a PercentSplit of 25 give 125.
			split.Width=(int)(Width*current.PercentSplit/100);
			split.BackColor=current.WizSecondaryColor;
			split.BackgroundImage=current.SecondaryImage;
			// An empty heading color falls back to white, the header's starting color.
			header.BackColor=current.WizHeadingColor.IsEmpty ? Color.White : current.WizHeadingColor;
			header.BackgroundImage=current.TitleImage;
			title.ForeColor=current.WizTitleColor;
			// A null font falls back to the bold copy of the control's font made in
			// InitializeComponent.
			title.Font=current.WizTitleFont!=null ? current.WizTitleFont : titleFont;
			description.ForeColor=current.WizDescriptionColor;
			description.Font=current.WizDescriptionFont;
			navigation.BackColor=current.WizNavigationColor;
			content.BackColor=current.WizContentColor;

			Orientation o=current.ThumbnailOrientation;
			thumbnail.Image=current.Thumbnail;
			thumbnail.Visible=current.Thumbnail!=null && o!=Orientation.None;
			// Bottom orientations put the thumbnail in the navigation bar and top ones put it in
			// the header. Left orientations dock it left, and every other value docks it right.
			if (o==Orientation.BottomLeft || o==Orientation.BottomRight) { thumbnail.Parent=navigation; }
			else { thumbnail.Parent=header; }
			if (o==Orientation.TopLeft || o==Orientation.BottomLeft) { thumbnail.Dock=DockStyle.Left; }
			else { thumbnail.Dock=DockStyle.Right; }
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Keeps the split at the page's percentage when the control is resized.
			if (current!=null) { split.Width=(int)(Width*current.PercentSplit/100); }
		}

		public void ChangeButton(WizardButton wb, WizardButtonState bs)
		{
			buttons[(int)wb].Enabled=bs.Enabled;
			if (ButtonChange!=null) { ButtonChange(this,wb,bs); }
		}

		private void ShowPage(WizardPage wp, NavigationDirection nd)
		{
			if (PageLoad!=null)
			{
				PageLoadEventArgs e=new PageLoadEventArgs(nd);
				PageLoad(this,e);
				// A cancelled load returns before anything changes. The history, the current page
				// and the page's registration all stay as they were.
				if (e.Cancel) { return; }
			}
			// Forward pushes the page being left. Backward pops the top entry, which is the page
			// that Prev passes in here, so the stack stays in step with the pages shown.
			if (nd==NavigationDirection.Forward) { history.Push(current); }
			if (nd==NavigationDirection.Backward) { history.Pop(); }
			wp.WizRegisterControl(this);
			wp.WizLoadState(FindState(wp.StateName));
			content.Controls.Clear();
			wp.Dock=DockStyle.Fill;
			content.Controls.Add(wp);
			current=wp;
			// Re-enabling every button undoes whatever the previous page disabled. The page can
			// adjust the buttons again in WizSetupPage, which runs after this step.
			foreach (Button b in buttons) { b.Enabled=true; }
			buttons[(int)WizardButton.Prev].Enabled=history.Count>0;
			RefreshPage();
			wp.WizSetupPage(nd);
			// Removing the handler before adding it leaves exactly one handler on a page that is
			// shown again. page_Paint also unhooks itself, so the delayed action runs once per
			// showing.
			wp.Paint-=new PaintEventHandler(page_Paint);
			wp.Paint+=new PaintEventHandler(page_Paint);
		}

		private WizardState FindState(string name)
		{
			WizardState ws=factory.GetState();
			WizardState[] others=factory.GetAdditionalStates();
			// Returns the factory's main state unless its type name differs from the page's
			// StateName and an additional state has that type name. Null entries are skipped. For
			// example, StateName "OtherState" with a TestState main state and {null, OtherState}
			// as additional states picks the OtherState instance.
			if (others!=null && (ws==null || ws.GetType().Name!=name))
			{
				foreach (WizardState s in others) { if (s!=null && s.GetType().Name==name) { return s; } }
			}
			return ws;
		}

		private void page_Paint(object sender, PaintEventArgs e)
		{
			WizardPage wp=(WizardPage)sender;
			wp.Paint-=new PaintEventHandler(page_Paint);
			wp.WizPerformDelayedAction();
		}

		private bool LeavePage(NavigationDirection nd)
		{
			// A page that refuses stays shown and its page action does not run.
			if (!current.WizLeavingPage(nd)) { return false; }
			current.WizPerformPageAction(nd);
			return true;
		}

		private void button_Click(object sender, EventArgs e)
		{
			WizardButton wb=(WizardButton)((Button)sender).Tag;
			switch (wb)
			{
				case WizardButton.Help:
					string help=current.WizGetHelp();
					if (help!=null) { MessageBox.Show(this,help,current.WizTitle); }
					break;
				case WizardButton.Prev:
					// When NotifyOnBackwards is false, Prev leaves the page without asking it and
					// without running its page action.
					if (history.Count==0 || (current.NotifyOnBackwards && !LeavePage(NavigationDirection.Backward))) { break; }
					ShowPage((WizardPage)history.Peek(),NavigationDirection.Backward);
					break;
				case WizardButton.Next:
					if (!LeavePage(NavigationDirection.Forward)) { break; }
					WizardPage wp=null;
					// Within the prepends, Next moves to the following prepended page, and from
					// the last one it moves to the factory's first page. From any other page it
					// asks the factory.
					int i=Array.IndexOf(prepends,current);
					if (i==-1) { wp=factory.GetNext(current.Name); }
					else if (i<prepends.Length-1) { wp=prepends[i+1]; }
					else { wp=factory.GetFirst(); }
					// A null next page keeps the current page shown, even though its page action
					// has already run.
					if (wp!=null) { ShowPage(wp,NavigationDirection.Forward); }
					break;
				case WizardButton.Finish:
					if (!LeavePage(NavigationDirection.Forward)) { break; }
					// The state is saved after the page agrees to leave and has run its action,
					// and before listeners hear of Finish.
					factory.SaveState();
					if (WizardFinish!=null) { WizardFinish(this,wb); }
					break;
				default:
					// Any other button, Quit for example, raises the event without leaving the
					// page and without saving.
					if (WizardFinish!=null) { WizardFinish(this,wb); }
					break;
			}
		}

		private void InitializeComponent()
		{
			header=new Panel();
			title=new Label();
			description=new Label();
			content=new Panel();
			navigation=new Panel();
			buttonbar=new FlowLayoutPanel();
			split=new Panel();
			thumbnail=new PictureBox();

			title.Name="title";
			title.Dock=DockStyle.Top;
			titleFont=new Font(Font,FontStyle.Bold);
			title.Font=titleFont;
			title.BackColor=Color.Transparent;
			description.Name="description";
			description.Dock=DockStyle.Fill;
			description.BackColor=Color.Transparent;
			thumbnail.Name="thumbnail";
			thumbnail.SizeMode=PictureBoxSizeMode.AutoSize;
			header.Name="header";
			header.Dock=DockStyle.Top;
			header.Height=56;
			header.BackColor=Color.White;
			header.Controls.Add(description);
			header.Controls.Add(title);

			content.Name="content";
			content.Dock=DockStyle.Fill;
			split.Name="split";
			split.Dock=DockStyle.Left;
			split.Visible=false;

			buttonbar.Name="buttonbar";
			buttonbar.Dock=DockStyle.Fill;
			buttonbar.FlowDirection=FlowDirection.RightToLeft;
			navigation.Name="navigation";
			navigation.Dock=DockStyle.Bottom;
			navigation.Height=36;
			navigation.Controls.Add(buttonbar);
			for (int i=0;i<buttons.Length;i++)
			{
				buttons[i]=new Button();
				buttons[i].Name=((WizardButton)i).ToString();
				buttons[i].Text=buttons[i].Name;
				buttons[i].Tag=(WizardButton)i;
				buttons[i].Click+=new EventHandler(button_Click);
			}

			Controls.Add(content);
			Controls.Add(header);
			Controls.Add(split);
			Controls.Add(navigation);
			Size=new Size(503,450);
		}
	}
}
