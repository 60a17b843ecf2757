using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Syvetix.WizardControl.WizardFactories;
using Xunit;

// WinForms under Mono and the application-data folder are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace Syvetix.WizardControl.Tests
{
	// The caching factories create every WizardPage class of this assembly, so each one has its own Name.
	public class TestPage : WizardPage
	{
		public bool CanLeave=true;
		public List<string> Calls=new List<string>();

		public TestPage() : this("TestPage") {}

		public TestPage(string name)
		{
			Name=name;
			WizTitle=name+" title";
			WizDescription=name+" description";
		}

		public override bool WizLeavingPage(NavigationDirection nd) { Calls.Add("leave "+nd); return CanLeave; }
		public override void WizPerformPageAction(NavigationDirection nd) { Calls.Add("action "+nd); }
		public override void WizSetupPage(NavigationDirection nd) { Calls.Add("setup "+nd); }
		public override void WizPerformDelayedAction() { Calls.Add("delayed"); }
	}

	[Serializable]
	public class TestState : WizardState {}

	[Serializable]
	public class OtherState : WizardState {}

	public class TestFactory : DefaultWizardFactory
	{
		public WizardPage[] Prepends=new WizardPage[0];
		public WizardState[] Additional=null;

		public TestFactory(WizardState ws, params WizardPage[] pages) : base(ws) { AddRange(pages); }

		public override WizardPage[] GetPrepends() { return Prepends; }
		public override WizardState[] GetAdditionalStates() { return Additional; }
	}

	public static class Wizard
	{
		// A shown Form with a docked WizardControl, as a program has it.
		public static WizardControl Show()
		{
			Form form=new Form();
			WizardControl wc=new WizardControl();
			wc.Dock=DockStyle.Fill;
			form.Controls.Add(wc);
			form.Show();
			return wc;
		}

		public static Control Find(WizardControl wc, string name) { return wc.Controls.Find(name,true)[0]; }

		public static void Click(WizardControl wc, WizardButton wb) { ((Button)Find(wc,wb.ToString())).PerformClick(); }

		// Points the application-data folder at a new empty one.
		public static string TempAppData()
		{
			string dir=Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME",dir);
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		}

		public static string StateFile(string appdata, Type type)
		{
			return Path.Combine(Path.Combine(Path.Combine(appdata,"Syvetix"),"WizardStates"),type.Name+".bin");
		}
	}
}
