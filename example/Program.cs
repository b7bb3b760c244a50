using System;
using System.Windows.Forms;
using LANNOTRA;

namespace Example
{
	/// <summary>
	/// Plays the host program's part: opens the module, embeds the panel and hands it the
	/// channel type codes once a second.
	/// </summary>
	public static class Program
	{
		// The two channels' type codes, as the host would read them from the module.
		private static readonly byte[] typeCodes = { 5, 5 };

		[STAThread]
		public static void Main(string[] args)
		{
			CIO io = new CIO(args[0], int.Parse(args[1]));
			io.module.ID = "87016";
			io.module.aiCh = 2;
			io.module.autoConfig = false;
			io.isOffline = false;
			io.useProtocol = 0;

			// The panel keeps and writes into the array it is given, so each call gets a new one.
			LinearCtrl panel = new LinearCtrl(io, false, (byte[])typeCodes.Clone());
			Form form = new Form();
			form.Text = "Linear Mapping";
			form.ClientSize = panel.Size;
			form.Controls.Add(panel);

			Timer timer = new Timer();
			timer.Interval = 1000;
			timer.Tick += delegate { panel.UpdateLinearMap((byte[])typeCodes.Clone()); };
			timer.Start();
			Application.Run(form);
		}
	}
}
