/*
 * Runs a two-page wizard in a form. The first page takes a name in a text box and the second page
 * shows it. The state is loaded at start-up and marked to persist, and the factory that hands out
 * both pages shares it. NamePage copies its controls into the state's hashVars when the user
 * leaves it and reads them back when it is shown again. Finish makes the control save the state,
 * and the WizardFinish handler prints the answer and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syvetix.WizardControl;
using Syvetix.WizardControl.WizardFactories;

namespace Example
{
	// Asks for a name on one page, shows it on the next, and remembers it for the next run.
	class NamePage : WizardPage
	{
		private TextBox name=new TextBox();

		public NamePage()
		{
			Name="NamePage";
			WizTitle="Your name";
			WizDescription="Type your name, then press Next.";
			WizardPageStyle style=new WizardPageStyle();
			style.HeadingColor=Color.LightSteelBlue;
			style.TitleFont=new Font(FontFamily.GenericSansSerif,14,FontStyle.Bold);
			ApplySkin(style);
			// This Name is the key that SaveControls stores the text under. SummaryPage and the
			// Finish handler both read that key, so renaming the box breaks them.
			name.Name="name";
			name.Location=new Point(20,20);
			name.Width=200;
			name.TextChanged+=new EventHandler(name_TextChanged);
			Controls.Add(name);
		}

		public override void WizSetupPage(NavigationDirection nd)
		{
			// Passing false copies only the page's direct child controls, which is enough for a
			// box added straight to the page.
			WizardState.LoadControls(this,State.hashVars,false);
			// ShowPage enables every button before it calls WizSetupPage, and a loaded empty text
			// raises no TextChanged. This explicit call therefore keeps Next disabled until a name
			// is typed.
			name_TextChanged(name,EventArgs.Empty);
		}

		public override void WizPerformPageAction(NavigationDirection nd)
		{
			// The control calls this after WizLeavingPage agrees to a forward move, so the name is
			// in hashVars before SummaryPage reads it.
			WizardState.SaveControls(this,State.hashVars,false);
		}

		private void name_TextChanged(object sender, EventArgs e)
		{
			if (name.Text.Length==0) { WizButtonsDisableNext(); }
			else { WizButtonsEnableNext(); }
		}
	}

	class SummaryPage : WizardPage
	{
		private Label summary=new Label();

		public SummaryPage()
		{
			Name="SummaryPage";
			WizTitle="Done";
			WizDescription="Press Finish to save your answer.";
			// Without this button set the page would fall back to StandardButtons, and the Finish
			// button that saves the state would not be on the bar.
			DisplayButtons=WizardButtonSets.StandardButtonsWithFinish;
			summary.Location=new Point(20,20);
			summary.AutoSize=true;
			Controls.Add(summary);
		}

		public override void WizSetupPage(NavigationDirection nd)
		{
			// If no name was ever stored, concatenating null gives "Your name is .".
			summary.Text="Your name is "+State.hashVars["name"]+".";
		}
	}

	class Program
	{
		[STAThread]
		static void Main()
		{
			WizardState ws=WizardState.LoadState(typeof(WizardState));
			ws.Persist=true;
			DefaultWizardFactory factory=new DefaultWizardFactory(ws);
			factory.Add(new NamePage());
			factory.Add(new SummaryPage());

			Form form=new Form();
			form.Text="Syvetix.WizardControl example";
			form.Size=new Size(520,400);
			WizardControl wizard=new WizardControl();
			wizard.Dock=DockStyle.Fill;
			form.Controls.Add(wizard);
			// The control raises this event for Finish only after it has saved the state. It also
			// raises it, without saving, for any other button its switch does not handle.
			wizard.WizardFinish+=delegate(object sender, WizardButton lastbutton)
			{
				Console.WriteLine(lastbutton+": "+ws.hashVars["name"]);
				form.Close();
			};
			// Start shows the first page before the message loop runs.
			wizard.Start(factory);
			Application.Run(form);
		}
	}
}
