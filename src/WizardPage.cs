/*
 * Provides the base user control for each wizard step. It holds per-page display settings, such as
 * title, description, colors, fonts, images, layout, split and visible buttons, along with
 * overridable hooks for navigation. A page gets its WizardControl through WizRegisterControl and
 * its state through WizLoadState. Until it is registered, title and description changes stay local
 * and the Finish, Next and Prev helpers throw. After registration, title and description changes
 * go straight to the control. Display buttons and skins trigger a refresh only when this page is
 * the control's current page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syvetix.WizardControl
{
	/// <summary>
	/// Summary description for WizardPage.
	/// </summary>
	public class WizardPage : System.Windows.Forms.UserControl
	{  
		//special method to support dynamic wizards
		private double percentsplit;

		//special member variables to support WizardPageStyle object specific settings
		private Color cDesc;
		private Color cTitle;
		private Color cHeading;
		private Color cNavigation;
		private Color cContent;
		private Color cSecondary;
		private Orientation thumbnailorientation;

		/// <summary>
		/// Held only for the StateName property; nothing in this class reads it.
		/// </summary>
		private string statename;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the disposing path releases the designer container, but base disposal runs in
			// both paths.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing);
		}

		/// <summary>
		/// Set by WizLoadState and exposed read-only through State, so it stays null until that
		/// hook runs.
		/// </summary>
		private WizardState state=null;
		/// <summary>
		/// Null until WizRegisterControl runs; every setter and helper that calls into the control
		/// checks it first.
		/// </summary>
		private WizardControl wc=null;
		
		private Bitmap bmThumb=null,bmSecondary=null,bmTitle=null;

		private Font fTitle=null,fDesc=null;

		/// <summary>
		/// The constructor replaces this Standard initializer with WizardControlDefault, so a new
		/// page reports WizardControlDefault until PageLayout is set.
		/// </summary>
		WizardPageLayout layout=WizardPageLayout.Standard;
		
		WizardButton[] displaybuttons=null;

		private string title=null;
		private string description=null;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Backing value for NotifyOnBackwards, false by default; nothing in this class reads it.
    /// </summary>
    private bool notifyback = false;

		public WizardPage()
		{
			// InitializeComponent runs first and gives the page its 503 by 350 default size.
			InitializeComponent();
			
			// The split stays 0.0 until PercentSplit or ApplySkin assigns one.
			percentsplit=0.0;

			//implemented to support the instole.exe base wizard page style object
			cDesc=Color.Empty;
			// Color.Empty marks every colour as unset until a property or ApplySkin assigns it.
			cTitle=Color.Empty;
			cHeading=Color.Empty;
			cNavigation=Color.Empty;
			cContent=Color.Empty;
			cSecondary=Color.Empty;
			thumbnailorientation=Orientation.WizardControlDefault;
			layout=WizardPageLayout.WizardControlDefault;
		}	
		
		/// <summary>
		/// Once a control is registered, the title is copied to the control's WizTitle at once,
		/// whether or not this page is the one showing.
		/// </summary>
		public virtual string WizTitle
		{
			get { return title; }
			set { title=value;
			if (wc!=null) { wc.WizTitle=title;}
			}
		}

		/// <summary>
		/// Follows the same pattern as WizTitle: it is stored, then pushed to a registered control
		/// immediately.
		/// </summary>
		public virtual string WizDescription
		{
			get { return description; }
			set { description=value;
						if (wc!=null) { wc.WizDescription=description;}
			}
		}

		public string StateName
		{
			get { return statename; }
			set { statename = value; }
		}

    /// <summary>
    /// Virtual so a derived page can compute the flag; the base returns the stored value.
    /// </summary>
    public virtual bool NotifyOnBackwards
    {
      get { return notifyback; }
      set { notifyback = value; }
    }

		public virtual Bitmap Thumbnail
		{
			get { return bmThumb; }
			set { bmThumb=value;}
		}

		public virtual Bitmap SecondaryImage
		{
			get { return bmSecondary; }
			set { bmSecondary=value;}
		}

		public virtual Bitmap TitleImage
		{
			get { return bmTitle; }
			set { bmTitle=value;}
		}

		public virtual Color WizDescriptionColor
		{
			get { return cDesc; }
			set { cDesc=value;}
		}
		
		public virtual Color WizTitleColor
		{
			get { return cTitle; }
			set { cTitle=value;}
		}

		public virtual Color WizHeadingColor
		{
			get { return cHeading; }
			set { cHeading=value;}
		}

		public virtual Color WizNavigationColor
		{
			get { return cNavigation; }
			set { cNavigation=value;}
		}

		public virtual Color WizContentColor
		{
			get { return cContent; }
			set { cContent=value;}
		}

		public virtual Color WizSecondaryColor
		{
			get { return cSecondary; }
			set { cSecondary=value;}
		}

		public virtual Font WizTitleFont
		{
			get { return fTitle; }
			set { fTitle=value;}
		}

		public virtual Font WizDescriptionFont
		{
			get { return fDesc; }
			set { fDesc=value;}
		}
		
		/// <summary>
		/// Plain stored strings that have no effect inside this class.
		/// </summary>
		string macrostep=null;
		string filetype=null;

		public virtual string MacroStep
		{
			get { return macrostep; }
			set { macrostep=value;}
		}

		public virtual string FileType
		{
			get { return filetype; }
			set { filetype=value;}
		}

		public virtual Orientation ThumbnailOrientation
		{
			get { return thumbnailorientation; }
			set { thumbnailorientation=value;}
		}

		public virtual WizardPageLayout PageLayout
		{
			get { return layout; }
			set { layout=value;}
		}

		/// <summary>
		/// No range check is made, so any double, including negatives, is stored.
		/// </summary>
		public virtual double PercentSplit
		{
			get { return percentsplit; }
			set { percentsplit=value;}
		}

		/// <summary>
		/// The control is refreshed only when the page is visible, registered and is the control's
		/// CurrentPage; otherwise the array is only stored.
		/// </summary>
		public virtual WizardButton[] DisplayButtons
		{
			get {return displaybuttons;}
			set {displaybuttons=value;
				if (Visible && wc!=null && wc.CurrentPage==this) { wc.RefreshPage(); }
			}
		}

		/// <summary>
		/// Read-only here, because only WizRegisterControl assigns the control.
		/// </summary>
		public WizardControl WizardControl
		{
			get { return wc; }
		}

		public WizardState State
		{
			get { return state; }
		}

		/// <summary>
		/// Takes every setting of the style, and shows it when this page is the one showing.
		/// </summary>
		public void ApplySkin(WizardPageStyle style)
		{
			// Copies twelve style values through the virtual setters, so derived overrides see
			// each one; WizContentColor is not among them, and a null style throws on this first
			// access.
			WizHeadingColor=style.HeadingColor;
			WizNavigationColor=style.NavColor;
			ThumbnailOrientation=style.ThumbnailOrientation;
			WizSecondaryColor=style.DecorColor;
			WizTitleFont=style.TitleFont;
			WizDescriptionFont=style.DescFont;
			WizTitleColor=style.TitleColor;
			WizDescriptionColor=style.DescColor;
			PercentSplit=style.PercentSplit;
			Thumbnail=style.Thumbnail;
			SecondaryImage=style.DecorImage;
			TitleImage=style.TitleImage;
			// A single refresh runs after all assignments, and only if this page is the one
			// showing.
			if (wc!=null && wc.CurrentPage==this) { wc.RefreshPage(); }
		}

		/// <summary>
		/// The base supplies no help text and returns null.
		/// </summary>
		public virtual string WizGetHelp() { 
			return null; 
		}

		/// <summary>
		/// The base returns true for both directions.
		/// </summary>
		public virtual bool WizLeavingPage(NavigationDirection nd) { return true; }
		
		/// <summary>
		/// Empty hooks that derived pages override as needed.
		/// </summary>
		public virtual void WizSetupPage(NavigationDirection nd){}
		
    public virtual void WizPerformPageAction(NavigationDirection nd) { }

    public virtual void WizPerformDelayedAction() { }
		
    /// <summary>
    /// The base only records the state for the State property, so an override that skips base
    /// leaves State null.
    /// </summary>
    public virtual void WizLoadState(WizardState state) { this.state=state; }

		public virtual void WizRegisterControl(WizardControl wc)
		{
			// Rejecting null means this method never clears a registration, though a later call
			// can replace the control.
			if (wc==null) { throw new ArgumentNullException("Wizard Page's must be associated with a Wizard Control."); }
			this.wc=wc;
		}
		
		/// <summary>
		/// Each button helper needs a registered control and sends ChangeButton one button with a
		/// WizardButtonState built from a single enabled flag.
		/// </summary>
		public void WizButtonsDisableFinish()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access the Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Finish,new WizardButtonState(false));
		}

		public void WizButtonsEnableFinish()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access the Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Finish,new WizardButtonState(true));
		}
		
		public void WizButtonsEnableNext()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access the Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Next,new WizardButtonState(true));
		}

		public void WizButtonsDisableNext()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access the Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Next,new WizardButtonState(false));
		}

		public void WizButtonsEnablePrev()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access t he Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Prev,new WizardButtonState(true));
		}

		public void WizButtonsDisablePrev()
		{
			if (wc==null) { throw new ArgumentNullException("Unable to access t he Wizard Control.  Be sure the Wizard Control was registered with this Wizard Page."); }	
			wc.ChangeButton(WizardButton.Prev,new WizardButtonState(false));
		}		
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Size = new System.Drawing.Size(503, 350);
		}		
		#endregion
	}
	
	/// <summary>
	/// Object intended to store skin information associated with specific styles of WITEM 
	/// dialog boxes.  Currently this allows the WizardPage to avoid direct control of the
	/// skin mechanism.  Pass an instance of this object to the ApplySkin method to keep all
	/// skin settings consistent.
	/// </summary>
	public class WizardPageStyle
	{
		/// <summary>
		/// An unset style passes type defaults to ApplySkin: Color.Empty colours, null fonts and
		/// images, orientation None (0) and a 0.0 split.
		/// </summary>
		private Color headingColor;
		private Color navColor;
		private Orientation thumbnailOrientation;
		private Color decorColor;
		private Font titleFont;
		private Font descFont;
		private Color titleColor;
		private Color descColor;
		private double percentSplit;

		private Bitmap thumbnail=null;
		private Bitmap decorimage=null;
		private Bitmap titleimage=null;

		/// <summary>
		/// Leaves every member at its default, so any value not assigned before ApplySkin
		/// overwrites the page's setting with that default.
		/// </summary>
		public WizardPageStyle(){}

		public Color HeadingColor
		{
			get { return headingColor; }
			set { headingColor=value;}
		}

		public Color NavColor
		{
			get { return navColor; }
			set { navColor=value;}
		}

		public Orientation ThumbnailOrientation
		{
			get { return thumbnailOrientation; }
			set { thumbnailOrientation=value;}
		}

		public Color DecorColor
		{
			get { return decorColor; }
			set { decorColor=value;}
		}

		public Font TitleFont
		{
			get {return titleFont;}
			set {titleFont=value;}
		}

		public Font DescFont
		{
			get { return descFont;}
			set { descFont=value;}
		}

		public Color TitleColor
		{
			get { return titleColor; }
			set { titleColor=value;}
		}

		public Color DescColor
		{
			get { return descColor; }
			set { descColor=value;}
		}

		public double PercentSplit
		{
			get { return percentSplit; }
			set { percentSplit=value; }
		}

		public Bitmap Thumbnail
		{
			get { return thumbnail;}
			set { thumbnail=value;}
		}

		public Bitmap DecorImage
		{
			get { return decorimage;}
			set { decorimage=value;}
		}

		public Bitmap TitleImage
		{
			get { return titleimage;}
			set { titleimage=value;}
		}        
    	}
}
