namespace Syvetix.WizardControl.WizardFactories
{  
	/// <summary>
	/// Interface for WizardPageFactory classes
	/// </summary>
	public abstract class IWizardFactory
  {
		/// <summary>
		/// Implement this method in your WizardPage factory to return the first page
		/// that should be loaded when your WizardPageList is initially loaded
		/// </summary>
		/// <returns></returns>
    public abstract WizardPage GetFirst();

		/// <summary>
		/// Implement this method to return the next page that should be displayed after the current page.
		/// The current page's id is passed in.  Queue up an empty string in your wizard page factory to
		/// reset the state of the wizard factory so that it can be reused without recreating it.
		/// </summary>
    public abstract WizardPage GetNext(string id);

		/// <summary>
		/// Return the wizard state associated with your wizard, can be null if none. 
		/// </summary>
    public abstract WizardState GetState();

		/// <summary>
		/// Save the current state to disk.
		/// </summary>
    public abstract void SaveState();

		/// <summary>
		/// If you want to associate additional wizard states, associate them and return them with
		/// GetAdditionalStates
		/// </summary>
		public virtual WizardState[] GetAdditionalStates(){return null;}

		/// <summary>
		/// Get pages that should prepend the pages that this factory generated.
		/// </summary>
    public virtual WizardPage[] GetPrepends() { return new WizardPage[0]; }
  }
}
