namespace Syvetix.WizardControl
{
	/// <summary>
	/// Various standard button sets for the Wizard Control.
	/// </summary>
  public class WizardButtonSets
  {
    /// <summary>Standard Buttons:  Next, Prev, Quit</summary>
    public static WizardButton[] StandardButtons
    {
      // Builds a new array on every read, so a caller can change the result without affecting
      // other callers.
      get 
      { 
        WizardButton[] b = new WizardButton[3];
        b[0] = WizardButton.Next;
        b[1] = WizardButton.Prev;
        b[2] = WizardButton.Quit;
        return b;
      }
    }

    /// <summary>Standard Buttons:  Finish, Prev, Quit</summary>
    public static WizardButton[] StandardButtonsWithFinish
    {
      // Same as StandardButtons except that Finish takes the first slot instead of Next.
      get 
      { 
        WizardButton[] b = new WizardButton[3];
        b[0] = WizardButton.Finish;
        b[1] = WizardButton.Prev;
        b[2] = WizardButton.Quit;
        return b;
      }
    }
  
  }

}
