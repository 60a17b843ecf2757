/*
 * Holds the enabled flag that ChangeButton applies to one wizard button.
 */
namespace Syvetix.WizardControl
{
	public class WizardButtonState 
	{
		private bool enabled;
		public bool Enabled{get{return enabled;} set{enabled=value;}}
		public WizardButtonState(bool enabled)
		{
			this.enabled=enabled;
		}	
	}
}
