/*
 * Holds a list of module entries, which starts empty. Each entry has a name, empty by default, and
 * a visible flag, true by default.
 */
using System.Collections.Generic;

namespace pelvario.spark.config
{
	public class IShellModuleProps
	{
		public List<ModuleProps> module = new List<ModuleProps>( );
		
		public class ModuleProps
		{
			public string name = "";
			public bool visible = true;
		}
	}
}
