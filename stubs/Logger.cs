// Stand-in for the maker's Syvetix.GSUtils helper library, which is served nowhere: only the member
// that Syvetix.WizardControl calls, written from its caller. It appends to Syvetix\GSUtils.log under
// the user's application-data folder.
using System;
using System.IO;

namespace Syvetix.GSUtils
{
	public class Logger
	{
		public static void WriteToLog(Exception e, string message)
		{
			string folder=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"Syvetix");
			Directory.CreateDirectory(folder);
			File.AppendAllText(Path.Combine(folder,"GSUtils.log"),DateTime.Now.ToString()+"\t"+message+Environment.NewLine+e.ToString()+Environment.NewLine);
		}
	}
}
