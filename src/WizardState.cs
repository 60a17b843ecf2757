/*
 * Defines serializable wizard state: a public Hashtable of values plus a persist flag, written to
 * and read from a binary file per type under the user's application data folder using
 * BinaryFormatter. LoadState creates a fresh instance by reflection when no usable file exists,
 * and can optionally mark it persistent and write it out. LoadControls and SaveControls copy check
 * box, radio button, text box and combo box values between a control tree and a hashtable keyed by
 * control name.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syvetix.WizardControl
{	
	/// <summary>
	/// Needed because SaveState serializes the whole object, hashVars included, so every stored
	/// value must also be serializable.
	/// </summary>
	[Serializable]
	public class WizardState
	{
	  private bool persist;
    public bool Persist
    {
      get { return persist; }
      set { persist = value; }
    }
    public Hashtable hashVars = new Hashtable();
    /// <summary>
    /// A state built this way does not persist, so SaveState returns without writing.
    /// </summary>
    public WizardState() { persist = false; }
    public WizardState(bool persist) { this.persist = persist; }
    public virtual void BeforePersist() { }
    public void SaveState()
    {
      if (!persist) { return; }
      // Runs only when persisting, before the directory check and the write, so a derived state
      // can update its values first.
      BeforePersist();
      if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(FileName)))
      {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FileName));
      }
      FileStream fs = null;
      try
      {
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create replaces any existing file for this type.
        fs = new FileStream(FileName, FileMode.Create);
        bf.Serialize(fs, this);
      }
      catch (Exception e)
      {
        // Any serialization failure is rethrown wrapped with the original as inner exception, and
        // the finally block still closes the stream.
        throw new Exception("Error saving settings.  Wizard settings will not be saved.  Please make sure that all classes found within your state class are serializable and have a default constructor.", e);
      }
      finally
      {
        if (fs != null) { fs.Close(); }
      }
    }
    public static WizardState LoadState(Type type) { return LoadState(type, false); }
    public static WizardState LoadState(Type type, bool saveifnewed)
    {
      // Builds the same path as the base FileName from the type's short name, so an override of
      // FileName is not used when loading.
      string filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Syvetix\WizardStates\" + type.Name + ".bin";
      // With no file and no save requested, a fresh instance from the parameterless constructor is
      // returned and nothing is written.
      if (!File.Exists(filename) && !saveifnewed) { return (WizardState) type.Assembly.CreateInstance(type.FullName); }
      WizardState ws = null;
      if (File.Exists(filename))
      {
        BinaryFormatter bf = null;
        FileStream fs = null;
        try
        {
          bf = new BinaryFormatter();
          fs = new FileStream(filename, FileMode.Open);
          // An empty file leaves ws null, and read or cast errors are swallowed, so both cases
          // fall through to a new instance.
          if (fs.Length > 0) { ws = (WizardState)bf.Deserialize(fs); }
        }
        catch (Exception)
        {
        }
        finally 
        {
          if (fs != null) { fs.Close(); }
        }
      }
      if (ws == null)
      {
        // Also reached when the file exists but is empty or unreadable; saveifnewed then decides
        // whether the file is overwritten.
        ws = (WizardState) type.Assembly.CreateInstance(type.FullName);
        try
        {
          if (saveifnewed)
          {
            // Persist is forced on so SaveState writes; any save error is ignored and the unsaved
            // instance is still returned.
            ws.persist = true;
            ws.SaveState();
          }
        }
        catch { }
      }
      return ws;
    }
    /// <summary>
    /// Virtual so a derived state can relocate its file; SaveState uses this property.
    /// </summary>
    public virtual string FileName
    {
      get
      {
        string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        return appData + @"\Syvetix\WizardStates\" + this.GetType().Name + ".bin";
      }
    }
    public static void LoadControls(System.Windows.Forms.Control parent, Hashtable statehash, bool recursive)
    {
      foreach (System.Windows.Forms.Control c in parent.Controls)
      {
        // Recursion happens before the control itself is handled, so children are loaded before
        // their parent.
        if (recursive) { LoadControls(c, statehash, recursive); }
        string name = c.Name;
        object o = statehash[name];
        // Controls whose name has no entry in the hashtable are left unchanged.
        if (o == null) { continue; }
        System.Windows.Forms.CheckBox ccb = c as System.Windows.Forms.CheckBox;
        // The casts expect what SaveControls stores: bool for check and radio buttons, string for
        // text and combo boxes; any other type throws InvalidCastException.
        if (ccb != null) { ccb.Checked = (bool)o; }
        System.Windows.Forms.RadioButton crb = c as System.Windows.Forms.RadioButton;
        if (crb != null) { crb.Checked = (bool)o; }
        System.Windows.Forms.TextBox ctb = c as System.Windows.Forms.TextBox;
        if (ctb != null) { ctb.Text = (string)o; }
        System.Windows.Forms.ComboBox ccbox = c as System.Windows.Forms.ComboBox;
        if (ccbox != null)
        {
          // An unbound box matches the string against Items, and a missing value gives index -1,
          // which clears the selection; a bound box takes it as SelectedValue.
          if (ccbox.DataSource == null) { ccbox.SelectedIndex = ccbox.Items.IndexOf((string)o); }
          else { ccbox.SelectedValue = (string)o; }
        }
      }
    }
    public static void SaveControls(System.Windows.Forms.Control parent, Hashtable statehash, bool recursive)
    {
      foreach (System.Windows.Forms.Control c in parent.Controls)
      {
        // Children are saved before their parent, and each match overwrites any entry under its
        // name, so controls sharing a name keep the last one visited.
        if (recursive) { SaveControls(c, statehash, recursive); }
        string name = c.Name;
        System.Windows.Forms.CheckBox cb = c as System.Windows.Forms.CheckBox;
        if (cb != null) { statehash[name] = cb.Checked; }
        System.Windows.Forms.RadioButton rb = c as System.Windows.Forms.RadioButton;
        if (rb != null) { statehash[name] = rb.Checked; }
        System.Windows.Forms.TextBox tb = c as System.Windows.Forms.TextBox;
        if (tb != null) { statehash[name] = tb.Text; }
        System.Windows.Forms.ComboBox box = c as System.Windows.Forms.ComboBox;
        if (box != null)
        {
          // With nothing selected, any earlier entry stays; bound boxes store the text of
          // SelectedValue, and unbound ones store the text of the selected item.
          if (box.DataSource == null) { if (box.SelectedItem != null) { statehash[name] = box.SelectedItem.ToString(); } }
          else { if (box.SelectedItem != null) { statehash[name] = box.SelectedValue.ToString(); } }
        }
      }
    }     
  }
}
