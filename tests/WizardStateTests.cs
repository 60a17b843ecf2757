/*
 * Tests how WizardState saves itself to a file per state type under the application-data folder.
 * The tests also cover copying form control values to a Hashtable and back. A save writes a file
 * only when Persist is set. Loading a missing, empty or damaged file gives a new state of the
 * requested type.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Syvetix.WizardControl.Tests
{
	public class WizardStateTests
	{
		[Fact]
		public void SaveStateWritesOnlyWithPersist()
		{
			string file=Wizard.StateFile(Wizard.TempAppData(),typeof(TestState));
			TestState ws=new TestState();
			ws.hashVars["name"]="Ada";
			ws.SaveState();
			// Persist is not set, so nothing is written.
			Assert.False(File.Exists(file));

			ws.Persist=true;
			ws.SaveState();
			WizardState loaded=WizardState.LoadState(typeof(TestState));
			Assert.IsType<TestState>(loaded);
			Assert.Equal("Ada",loaded.hashVars["name"]);
			// The Persist flag is saved and loaded along with the values.
			Assert.True(loaded.Persist);
		}

		[Fact]
		public void MissingEmptyOrDamagedFileGivesFreshState()
		{
			string file=Wizard.StateFile(Wizard.TempAppData(),typeof(TestState));
			// With true as the second argument, loading a missing file returns a persisting state
			// and creates the file.
			Assert.True(WizardState.LoadState(typeof(TestState),true).Persist);
			Assert.True(File.Exists(file));
			File.WriteAllText(file,"");
			Assert.Empty(WizardState.LoadState(typeof(TestState)).hashVars);
			// Loading an empty file without that argument leaves the file empty.
			Assert.Equal(0,new FileInfo(file).Length);

			File.WriteAllText(file,"damaged");
			WizardState ws=WizardState.LoadState(typeof(TestState),true);
			Assert.IsType<TestState>(ws);
			Assert.Empty(ws.hashVars);
			// The earlier load with true replaced the damaged contents, so this plain load gets a
			// persisting state back.
			Assert.True(WizardState.LoadState(typeof(TestState)).Persist);
		}

		/// <summary>
		/// Both forms use the same control names, so values saved from one load into the other by
		/// name. The nested box inside a panel checks the recursion flag.
		/// </summary>
		private static Form ValuesForm(bool values)
		{
			Form form=new Form();
			CheckBox check=new CheckBox();
			RadioButton radio=new RadioButton();
			TextBox text=new TextBox();
			ComboBox items=new ComboBox(),bound=new ComboBox();
			Panel panel=new Panel();
			TextBox nested=new TextBox();
			check.Name="check";
			radio.Name="radio";
			text.Name="text";
			items.Name="items";
			bound.Name="bound";
			nested.Name="nested";
			items.Items.AddRange(new object[] { "one","two" });
			List<KeyValuePair<string,string>> source=new List<KeyValuePair<string,string>>();
			source.Add(new KeyValuePair<string,string>("k1","first"));
			source.Add(new KeyValuePair<string,string>("k2","second"));
			bound.DisplayMember="Value";
			bound.ValueMember="Key";
			panel.Controls.Add(nested);
			form.Controls.AddRange(new Control[] { check,radio,text,items,bound,panel });
			bound.DataSource=source;
			if (values)
			{
				check.Checked=true;
				radio.Checked=true;
				text.Text="hello";
				items.SelectedIndex=1;
				bound.SelectedIndex=1;
				nested.Text="inner";
			}
			return form;
		}

		[Fact]
		public void ControlsRoundTripThroughState()
		{
			Hashtable hash=new Hashtable();
			WizardState.SaveControls(ValuesForm(true),hash,false);
			// A non-recursive save skips controls inside the panel.
			Assert.False(hash.ContainsKey("nested"));
			WizardState.SaveControls(ValuesForm(true),hash,true);
			// A data-bound combo box is stored by its SelectedValue, the key, rather than by its
			// displayed text.
			Assert.Equal("k2",hash["bound"]);

			Form flat=ValuesForm(false);
			WizardState.LoadControls(flat,hash,false);
			Assert.True(((CheckBox)flat.Controls["check"]).Checked);
			Assert.True(((RadioButton)flat.Controls["radio"]).Checked);
			Assert.Equal("hello",flat.Controls["text"].Text);
			Assert.Equal("two",((ComboBox)flat.Controls["items"]).SelectedItem);
			Assert.Equal("k2",((ComboBox)flat.Controls["bound"]).SelectedValue);
			// A non-recursive load also leaves the nested box unchanged.
			Assert.Equal("",flat.Controls.Find("nested",true)[0].Text);

			Form deep=ValuesForm(false);
			WizardState.LoadControls(deep,hash,true);
			// A recursive load reaches the box inside the panel.
			Assert.Equal("inner",deep.Controls.Find("nested",true)[0].Text);
		}
	}
}
