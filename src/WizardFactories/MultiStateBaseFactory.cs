using System;
using System.Collections;

using Syvetix.GSUtils;

namespace Syvetix.WizardControl.WizardFactories
{	
	/// <summary>
	/// Base wizard page factory abstract class that works off multiple pages.  Assumes
	/// all of the wizard pages that it can support are in the same assembly as the defaultState
	/// wizard state passed into the construtor as well as any additionally defined states as
	/// defiend in the otherStates parameter.
	/// </summary>
	public abstract class MultiStateBaseFactory : IWizardFactory
	{
    protected WizardState ws = null;
    protected WizardState[] otherStates = null;
    private Hashtable pages = new Hashtable();

		/// <summary>
		/// Constructor for a multi state factory.
		/// </summary>
		/// <param name="defaultState">The primary state for this wizard</param>
		/// <param name="otherStates">Additional states that are associated with this wizard</param>
    public MultiStateBaseFactory(WizardState defaultState, WizardState[] otherStates)
    {
      // Every concrete WizardPage subclass in the default state's assembly is built once here.
      // Each needs a public parameterless constructor, and a duplicate Name in this first pass
      // throws from Hashtable.Add.
      ws = defaultState;
      this.otherStates = otherStates;

      Type[] types=null;
      WizardPage wp=null;

      if (defaultState!=null)
      {
        types=defaultState.GetType().Assembly.GetTypes();
        foreach (Type t in types)
        {
          if (t.IsSubclassOf(typeof(WizardPage)) && !t.IsAbstract) 
          {
            wp=(WizardPage)Activator.CreateInstance(t);
            pages.Add(wp.Name,wp);
          }
        }
      }

      // Pages from additional states are only added when their Name is not cached yet. The default
      // state's pages win a clash, and earlier states win over later ones.
      if (otherStates!=null)
      {
        foreach (WizardState s in otherStates)
        {
          if (s!=null)
          {
            types=s.GetType().Assembly.GetTypes();
            foreach (Type t in types)
            {
              if (t.IsSubclassOf(typeof(WizardPage)) && !t.IsAbstract)
              {
                wp=(WizardPage)Activator.CreateInstance(t);
                if (!pages.Contains(wp.Name)) { pages.Add(wp.Name,wp); }
              }
            }
          }
        }
      }
    }

		/// <summary>
		/// Helper method to return a cached page by name.  It is initialized based on the above provided states in
		/// the constructor.  Use this method to retrieve specic page instances from your wizard factory.
		/// </summary>
		/// <param name="pageid">Name of the wizard page</param>
		/// <returns></returns>
    public WizardPage GetCachedPage(string pageid)
    {
      // An unknown id returns null, and a null id throws.
      return (WizardPage)pages[pageid];
    }

    public override WizardState[] GetAdditionalStates() { return otherStates; }

    public override WizardState GetState() { return ws; }
    
    public override void SaveState()
    {
			// Any exception is logged and swallowed. A failure in one state skips the states after
			// it, but the caller never sees it.
			try
			{
				if (ws != null) { ws.SaveState(); }
				if (otherStates != null)
				{
					foreach (WizardState s in otherStates) { if (s != null) { s.SaveState(); } }
				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(e, "Error while saving satte from multistate factory.");
			}
    }
  }

	/// <summary>
	/// Loads its own state from disk by type and forces Persist on, so SaveState always writes.
	/// </summary>
	public abstract class StateSavingBaseFactory:IWizardFactory
	{    
    protected WizardState ws = null;
		protected Hashtable pages=new Hashtable();

		/// <summary>
		/// Helper method to return a cached page by name.  It is initialized based on the state provided in
		/// the constructor.  Use this method to retrieve specic page instances from your wizard factory.
		/// </summary>
		/// <param name="pageid">Name of the wizard page</param>
		/// <returns></returns>
		public WizardPage GetCachedPage(string pageid)
    {
      return (WizardPage)pages[pageid];
    }

		/// <summary>
		/// Associates a state with this factory.  Useful if you need to programmatically change the state for the wizard factory rather than retrieve it from
		/// disk.  This would most like occur if you were using the data from an intermediate save on the order in between wizard screens where the state hasn't
		/// been "Saved" but rather just updated.  Use this method in those instances.
		/// </summary>
		/// <param name="state"></param>
		public void SetState(WizardState state)
		{
			// A null argument is ignored and the current state is kept.
			if (state!=null) { ws=state; }			
		}

		public StateSavingBaseFactory(Type wizardStateType)
		{
			// With saveifnewed true, a fresh state is written when no usable file exists. Persist
			// is set afterwards because a deserialized state may carry persist false.
			ws=WizardState.LoadState(wizardStateType,true);
      ws.Persist=true;

			//create each page in the factory and save it into a hashtable
			Type[] types=wizardStateType.Assembly.GetTypes();
			// Page Names must be unique within the assembly, or Hashtable.Add throws.
			foreach (Type t in types)
			{
				if (t.IsSubclassOf(typeof(WizardPage)) && !t.IsAbstract) 
				{
					WizardPage wp=(WizardPage)Activator.CreateInstance(t);
					pages.Add(wp.Name,wp);
				}				
			}
		}

		public override void SaveState()
		{
			if (ws!=null) { ws.SaveState(); }
		}

		public override WizardState GetState()
		{		
			return ws;
		}
	}

	public abstract class MultiStateSavingBaseFactory:StateSavingBaseFactory
  {    
    protected WizardState[] otherStates = null;

    /// <summary>
    /// defaultState must not be null. Only its type is used: the base loads that type from disk, so
    /// GetState returns the loaded instance, not this object.
    /// </summary>
    public MultiStateSavingBaseFactory(WizardState defaultState, WizardState[] otherStates) : base(defaultState.GetType())
    {
      this.otherStates = otherStates;
      
      if (otherStates!=null)
      {
        foreach(WizardState state in otherStates)
        {
					if (state==null) { continue; }
          //create each page in the factory and save it into a hashtable
					Type[] types=state.GetType().Assembly.GetTypes();
          foreach (Type t in types)
          {
            if (t.IsSubclassOf(typeof(WizardPage)) && !t.IsAbstract) 
            {
              WizardPage wp=(WizardPage)Activator.CreateInstance(t);
              // Pages cached by the base constructor keep priority over same-named pages here.
              if (!pages.Contains(wp.Name)) { pages.Add(wp.Name,wp); }
            }				
          }
        }
      }
    }
   
    public override WizardState[] GetAdditionalStates()
    {		
      return otherStates;
    }
  }

	/// <summary>
	/// SaveState is empty, so this factory never writes any state itself.
	/// </summary>
	public abstract class DefaultPageCachingFactory:IWizardFactory
  {    
    protected WizardState ws = null;
    protected WizardState[] otherStates = null;
    private Hashtable pages = new Hashtable();

		/// <summary>
		/// Helper method to return a cached page by name.  It is initialized based on the state provided in
		/// the constructor.  Use this method to retrieve specic page instances from your wizard factory.
		/// Also ensure that the State registered with the WizardControl is the same as the state passed into
		/// the constructor.
		/// </summary>
		/// <param name="pageid">Name of the wizard page</param>
		/// <returns></returns>
    public WizardPage GetCachedPage(string pageid)
    {
      return (WizardPage)pages[pageid];
    }

    public override WizardState[] GetAdditionalStates()
    {
      return otherStates;
    }

    public override WizardState GetState()
    {      
      return ws;
    }

		public WizardState State
		{
			get { return ws; }
		}
    
    public override void SaveState()
    {      
    }

		public DefaultPageCachingFactory(WizardState state) : this(state,false)
		{
		}

		/// <param name="state">State to use</param>
		/// <param name="OnlyCacheInNamespace">Whether or not to cache a page from another assembly</param>
		public DefaultPageCachingFactory(WizardState state, bool OnlyCacheInNamespace)
    {
      // state must not be null, because its assembly is scanned right away.
      ws=state;

      Type[] types=ws.GetType().Assembly.GetTypes();
      foreach (Type t in types)
      {
        if (t.IsSubclassOf(typeof(WizardPage)) && !t.IsAbstract) 
        {
					// When true, only page types whose namespace equals the state type's namespace
					// exactly are cached, so pages in child namespaces are skipped.
					if (OnlyCacheInNamespace && (t.Namespace!=ws.GetType().Namespace)) { continue; }
          WizardPage wp=(WizardPage)Activator.CreateInstance(t);
          pages.Add(wp.Name,wp);
        }				
      }
    }
  }

	/// <summary>
	/// Default WizardPageFactory that simply queues pages
	/// and retrieves them.  No special laziness required.
	/// </summary>
	public class DefaultWizardFactory:IWizardFactory
  {		
		private ArrayList pages=null;
    private WizardState ws = null;

    /// <summary>
		/// Default constructor.  Same as creating the object
		/// and calling Add on each page to get it in the queue.
		/// </summary>
    public DefaultWizardFactory(WizardState ws)
    {
			pages=new ArrayList();
      this.ws=ws;
    }

		/// <summary>
		/// Add a page to the factory.  Same as creating the object
		/// and only calling Add for each page to be added.
		/// </summary>
		/// <param name="wp"></param>
		public void Add(WizardPage wp)
		{
			pages.Add(wp);
		}

		/// <summary>
		/// Add a range of pages to the factory.  Same as creating the object and looping and 
		/// only calling Add for each page to be added.
		/// </summary>
		/// <param name="wps"></param>
		public void AddRange(WizardPage[] wps)
		{
			// Pages are served in insertion order, and GetFirst returns the first one added.
			foreach (WizardPage w in wps) { pages.Add(w); }
		}

		protected WizardPage GetPage(string pagename)
		{
			foreach (WizardPage wp in pages) 
			{
				// Matches by exact Name, or by pagename occurring anywhere in ToString(), and the
				// first match in order wins. An empty pagename matches the first page, because
				// IndexOf("") is 0. A null pagename throws.
				if ((wp.Name==pagename) || wp.ToString().IndexOf(pagename)!=-1)
				{
					return wp;
				}
			}
			return null;
		}

		/// <summary>
		/// Associates a state with this factory.  Useful if you need to programmatically change the state for the wizard factory rather than retrieve it from
		/// disk.  This would most like occur if you were using the data from an intermediate save on the order in between wizard screens where the state hasn't
		/// been "Saved" but rather just updated.  Use this method in those instances.
		/// </summary>
		/// <param name="state"></param>
		public void SetState(WizardState state)
		{
			if (state != null) { ws = state; }
		}

		public override WizardPage GetFirst()
		{
			if (pages.Count>0) { return (WizardPage)pages[0]; }
			return null;
		}

		public override WizardPage GetNext(string curname)
		{
			// Only exact Name matches count, and duplicates resolve to the first. With pages A, B,
			// C, GetNext("C") gives index 3, which equals Count, so it returns null. An unknown
			// name also gives null.
			int next=-1;
			for (int i=0;i<pages.Count;i++)
			{
				if (((WizardPage)pages[i]).Name==curname)
				{
					next=i+1;
					break;
				}
			}
			if (next==-1 || next>=pages.Count) { return null; }
			return (WizardPage)pages[next];
		}
    
    public override void SaveState()
    {      
      if (ws!=null) { ws.SaveState(); }
    }

    public override WizardState GetState()
    {      
      return ws;
    }
	}
}
