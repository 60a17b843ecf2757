/*
 * Carries a page load's navigation direction and a Cancel flag, which starts false, for handlers
 * to set.
 */
namespace Syvetix.WizardControl
{
	public class PageLoadEventArgs 
	{
		private NavigationDirection direction;     
		private bool cancel;
		public NavigationDirection Direction{get{return direction;}set{direction=value;}}
		public bool Cancel{get{return cancel;} set{cancel=value;}}
		public PageLoadEventArgs(NavigationDirection direction)
		{
			this.direction=direction;
			cancel=false;
		}	
	}
}
