using System;

namespace LANNOTRA
{
	/// <summary>
	/// One exchange with the module: its name, the command sent and the reply received.
	/// </summary>
	public class CmdDebug
	{
		public string name;
		public string command = String.Empty;
		public string reply = String.Empty;

		public CmdDebug(string name)
		{
			this.name = name;
		}
	}
}
