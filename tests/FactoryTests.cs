/*
 * Tests the factory base classes as a caller subclasses them. The tests cover the default
 * factory's page order and state handling, page creation by name in the caching factories, and how
 * the multi-state and state-saving factories save and load. Tests that write files first point the
 * application-data folder at a new empty one, so no state files exist at the start.
 */
using System;
using System.IO;
using Syvetix.WizardControl.Tests.Cached;
using Syvetix.WizardControl.WizardFactories;
using Xunit;

namespace Syvetix.WizardControl.Tests.Cached
{
	/// <summary>
	/// This state and page live in their own namespace. The test with only set to true shows that
	/// they are found while TestPage is not.
	/// </summary>
	[Serializable]
	public class CachedState : WizardState {}

	public class CachedPage : WizardPage
	{
		public CachedPage() { Name="CachedPage"; }
	}
}

namespace Syvetix.WizardControl.Tests
{
	// A caller's factories, as a program writes them: the cached TestPage first, nothing after it.
	public class CachingFactory : DefaultPageCachingFactory
	{
		public CachingFactory(WizardState ws, bool only) : base(ws,only) {}
		/// <summary>
		/// Returning null from GetNext ends the wizard after TestPage.
		/// </summary>
		public override WizardPage GetFirst() { return GetCachedPage("TestPage"); }
		public override WizardPage GetNext(string id) { return null; }
	}

	public class MultiFactory : MultiStateBaseFactory
	{
		public MultiFactory(WizardState ws, WizardState[] others) : base(ws,others) {}
		public override WizardPage GetFirst() { return GetCachedPage("TestPage"); }
		public override WizardPage GetNext(string id) { return null; }
	}

	public class SavingFactory : StateSavingBaseFactory
	{
		public SavingFactory() : base(typeof(TestState)) {}
		public override WizardPage GetFirst() { return GetCachedPage("TestPage"); }
		public override WizardPage GetNext(string id) { return null; }
	}

	public class MultiSavingFactory : MultiStateSavingBaseFactory
	{
		public MultiSavingFactory(WizardState ws, WizardState[] others) : base(ws,others) {}
		public override WizardPage GetFirst() { return GetCachedPage("TestPage"); }
		public override WizardPage GetNext(string id) { return null; }
	}

	public class FactoryTests
	{
		[Fact]
		public void DefaultFactoryHandsOutPagesInOrder()
		{
			string file=Wizard.StateFile(Wizard.TempAppData(),typeof(TestState));
			TestPage a=new TestPage("a"),b=new TestPage("b");
			DefaultWizardFactory f=new DefaultWizardFactory(new WizardState());
			f.Add(a);
			f.AddRange(new WizardPage[] { b });
			Assert.Same(a,f.GetFirst());
			Assert.Same(b,f.GetNext("a"));
			Assert.Null(f.GetNext("b"));
			Assert.Null(f.GetNext("unknown"));

			TestState ws=new TestState();
			ws.Persist=true;
			f.SetState(ws);
			// Passing null leaves the earlier state in place, as the next assertion shows.
			f.SetState(null);
			Assert.Same(ws,f.GetState());
			// The file appears because the state's Persist flag is set.
			f.SaveState();
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void PageCachingFactoryCachesPagesOfItsStatesAssembly()
		{
			CachingFactory all=new CachingFactory(new CachedState(),false),only=new CachingFactory(new CachedState(),true);
			Assert.IsType<CachedPage>(all.GetCachedPage("CachedPage"));
			Assert.IsType<CachedPage>(only.GetCachedPage("CachedPage"));
			// With true, the factory does not find TestPage, which is outside CachedPage's
			// namespace.
			Assert.Null(only.GetCachedPage("TestPage"));

			WizardControl wc=Wizard.Show();
			wc.Start(all);
			Assert.IsType<TestPage>(wc.CurrentPage);
			// GetCachedPage returns the same instance each time, so Start showed the cached page
			// itself.
			Assert.Same(all.GetCachedPage("TestPage"),wc.CurrentPage);
			Assert.Same(all.State,wc.CurrentPage.State);
			wc.FindForm().Dispose();
		}

		[Fact]
		public void MultiStateFactoryCachesAndSavesEveryState()
		{
			string appdata=Wizard.TempAppData();
			// A null entry among the additional states does not stop pages from being cached.
			MultiFactory f=new MultiFactory(new WizardState(),new WizardState[] { null,new OtherState() });
			Assert.IsType<TestPage>(f.GetCachedPage("TestPage"));

			TestState main=new TestState();
			OtherState other=new OtherState();
			main.Persist=true;
			other.Persist=true;
			f=new MultiFactory(main,new WizardState[] { other });
			f.SaveState();
			// Each persisting state is written to its own file, named after its type.
			Assert.True(File.Exists(Wizard.StateFile(appdata,typeof(TestState))));
			Assert.True(File.Exists(Wizard.StateFile(appdata,typeof(OtherState))));

			// System.ComponentModel.Container is not marked serializable, so this save fails. The
			// failure is written to the log instead of being thrown, and the asserted messages
			// must match the logged text exactly.
			main.hashVars["container"]=new System.ComponentModel.Container();
			f.SaveState();
			string log=File.ReadAllText(Path.Combine(Path.Combine(appdata,"Syvetix"),"GSUtils.log"));
			Assert.Contains("Error while saving satte from multistate factory.",log);
			Assert.Contains("Error saving settings.",log);
		}

		[Fact]
		public void StateSavingFactoriesLoadStateAndCachePages()
		{
			Wizard.TempAppData();
			SavingFactory f=new SavingFactory();
			// The state-saving factory loads a TestState that already persists, and a second
			// factory reads back the name the first one saved.
			Assert.True(f.GetState().Persist);
			f.GetState().hashVars["name"]="Ada";
			f.SaveState();
			f=new SavingFactory();
			Assert.Equal("Ada",f.GetState().hashVars["name"]);
			Assert.IsType<TestPage>(f.GetCachedPage("TestPage"));

			WizardState[] others=new WizardState[] { null,new OtherState() };
			MultiSavingFactory m=new MultiSavingFactory(new WizardState(),others);
			Assert.IsType<TestPage>(m.GetCachedPage("TestPage"));
			// The additional states come back as the very array that was passed in.
			Assert.Same(others,m.GetAdditionalStates());
		}
	}
}
