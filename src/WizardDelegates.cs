/*
 * Declares the enums and delegate signatures the wizard shares: button identities, page layouts,
 * thumbnail placement, navigation direction, and callbacks for button changes, finishing, page
 * loads and successful submissions.
 */
using System;

namespace Syvetix.WizardControl
{   
	public enum Orientation
	{
		None=0,
		TopLeft=1,
		TopRight=2,
		BottomLeft=3,
		BottomRight=4,
		WizardControlDefault=5
	}

	public delegate void ButtonChangeDelegate(object sender, WizardButton wb, WizardButtonState bs);
	
	public delegate void WizardFinishDelegate(object sender, WizardButton lastbutton);	

	public delegate void PageLoadDelegate(object sender, PageLoadEventArgs e);
	
	public enum NavigationDirection
	{
		Forward,Backward,None
	}

	/// <summary>
	/// The explicit values 0 to 6 fix each button's number, with None placed after Finish.
	/// </summary>
	public enum WizardButton
	{
		Help=0,
		Prev=1,
		Next=2,
		Quit=3,
		Cancel=4,
		Finish=5,
		None=6
	}

	public enum WizardPageLayout
	{
		None,
		Standard,
		Split,	
		WizardControlDefault
	}
  	
	/// <summary>
	/// Delegate that handles the event where the submission was successful
	/// </summary>
	public delegate void WizardSubmissionSuccessful(object sender, string jurisdiction, string type,DateTime reportingBeginDate,DateTime reportingEndDate,string FileOrPay,bool resetEfileWizard);
}
