using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using LANNOTRA;
using ModuleStub;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The panel against the module's stand-in, joined as the example host joins it.
	/// </summary>
	public class LinearCtrlTests
	{
		/// <summary>
		/// isOffline and autoConfig keep their default false unless a test sets them, so the panel
		/// works online and unlocked.
		/// </summary>
		private static CIO Connect(int port, string id, int protocol)
		{
			CIO io = new CIO("127.0.0.1", port);
			io.module.ID = id;
			io.module.aiCh = 2;
			io.useProtocol = protocol;
			return io;
		}

		/// <summary>
		/// The form must be shown: a WinForms control reports Visible as false while its parent is
		/// hidden, so the visibility asserts would fail.
		/// </summary>
		private static LinearCtrl Open(CIO io, byte[] types)
		{
			LinearCtrl panel = new LinearCtrl(io, false, types);
			Form form = new Form();
			form.ClientSize = panel.Size;
			form.Controls.Add(panel);
			form.Show();
			return panel;
		}

		/// <summary>
		/// Controls[name] returns null for an unknown name, so a misspelt name ends the test with a
		/// NullReferenceException.
		/// </summary>
		private static string Text(LinearCtrl panel, string name)
		{
			return panel.Controls[name].Text;
		}

		private static void Enter(LinearCtrl panel, string name, string text)
		{
			panel.Controls[name].Text = text;
		}

		private static void Click(LinearCtrl panel)
		{
			((Button)panel.Controls["btnConfigLinear"]).PerformClick();
		}

		[Fact]
		public void OpeningShowsTheModuleSwitchAndValues()
		{
			// Port 0 lets the system pick a free port, read back through module.port, so tests do
			// not collide.
			Module module = new Module(0, 2);
			module.linearMode = true;
			module.values[0, 0] = -2.5f;
			module.values[0, 3] = 10;
			module.values[1, 1] = 7.25f;
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 5, 5 });

			Assert.True(((CheckBox)panel.Controls["ckLinearMap"]).Checked);
			Assert.True(panel.Controls["btnConfigLinear"].Enabled);
			// The channel 0 values -2.5 and 0 appear as "-002.500" and "+000.000": sign, three
			// integer digits, three decimals.
			Assert.Equal("-002.500", Text(panel, "txtSourceLow0"));
			Assert.Equal("+000.000", Text(panel, "txtSourceHigh0"));
			Assert.Equal("+010.000", Text(panel, "txtTargetHigh0"));
			Assert.Equal("+007.250", Text(panel, "txtSourceHigh1"));
			Assert.True(panel.Controls["txtSourceLow1"].Visible);

			// Only the exact ID shows CH:1; autoConfig online locks the controls.
			CIO io = Connect(module.port, "87016D", 0);
			// autoConfig only locks the controls because the connection is online (isOffline
			// false).
			io.module.autoConfig = true;
			panel = Open(io, new byte[] { 5, 5 });
			Assert.False(panel.Controls["txtSourceLow1"].Visible);
			Assert.False(panel.Controls["lbLinearCh1"].Visible);
			Assert.False(panel.Controls["ckLinearMap"].Enabled);
			Assert.False(panel.Controls["btnConfigLinear"].Enabled);
		}

		[Fact]
		public void TickingTheBoxWritesTheSwitch()
		{
			Module module = new Module(0, 2);
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 5, 5 });
			CheckBox box = (CheckBox)panel.Controls["ckLinearMap"];
			Assert.False(panel.Controls["btnConfigLinear"].Enabled);

			// Set as a user's tick sets it: under Mono, Checked alone raises no CheckStateChanged.
			box.CheckState = CheckState.Checked;
			Assert.True(module.linearMode);
			Assert.True(panel.Controls["btnConfigLinear"].Enabled);

			box.CheckState = CheckState.Unchecked;
			Assert.False(module.linearMode);
			Assert.False(panel.Controls["btnConfigLinear"].Enabled);
		}

		[Fact]
		public void SetLinearMappingOrdersClampsAndSendsEachChannel()
		{
			Module module = new Module(0, 2);
			module.linearMode = true;
			module.values[0, 0] = -2;
			module.values[0, 1] = 2;
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 0, 0 });
			// No limits are known yet, so the module's pair is sent back unclamped.
			Click(panel);
			Assert.Equal(new float[,] { { -2, 2, 0, 0 }, { 0, 0, 0, 0 } }, module.values);

			// Channel 0 turns to type 1, whose protocol 0 limits are [-50, 50] mV.
			panel.UpdateLinearMap(new byte[] { 0, 0 });
			panel.UpdateLinearMap(new byte[] { 1, 0 });

			Enter(panel, "txtSourceLow0", "20000");
			Enter(panel, "txtSourceHigh0", "-30000");
			Enter(panel, "txtTargetLow0", "1.5");
			Enter(panel, "txtTargetHigh0", "-4");
			Enter(panel, "txtSourceLow1", "3");
			Enter(panel, "txtSourceHigh1", "4");
			Enter(panel, "txtTargetLow1", "5");
			Enter(panel, "txtTargetHigh1", "6");
			Click(panel);

			// The source pair 20000 and -30000 is ordered and clamped to type 1's [-50, 50],
			// giving -50 and 50. The target pair 1.5 and -4 is sent as typed.
			Assert.Equal(new float[,] { { -50, 50, 1.5f, -4 }, { 3, 4, 5, 6 } }, module.values);
			Assert.Equal("-050.000", Text(panel, "txtSourceLow0"));
			Assert.Equal("+050.000", Text(panel, "txtSourceHigh0"));
			Assert.Equal("+001.500", Text(panel, "txtTargetLow0"));
			Assert.Equal("+006.000", Text(panel, "txtTargetHigh1"));
		}

		[Fact]
		public void UpdateLinearMapResetsAndSendsOnlyOnATypeChange()
		{
			Module module = new Module(0, 2);
			module.linearMode = true;
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 0, 0 });
			panel.UpdateLinearMap(new byte[] { 0, 0 });

			Enter(panel, "txtSourceHigh0", "3");
			// The types are unchanged, so nothing is sent and the module still holds 0, not the 3
			// in the box.
			panel.UpdateLinearMap(new byte[] { 0, 0 });
			Assert.Equal(0, module.values[0, 1]);

			// Only channel 0 changes: channel 1 keeps its values and label.
			Enter(panel, "txtTargetHigh1", "7");
			panel.UpdateLinearMap(new byte[] { 5, 0 });
			Assert.Equal("CH:1", Text(panel, "lbLinearCh1"));
			// Channel 0 takes type 5's limits for both pairs. Channel 1 goes out as its boxes
			// stand, so its target high is 7.
			Assert.Equal(new float[,] { { -2.5f, 2.5f, -2.5f, 2.5f }, { 0, 0, 0, 7 } }, module.values);

			panel.UpdateLinearMap(new byte[] { 5, 1 });
			Assert.Equal("[a,b] must between [-2.5, 2.5] V", Text(panel, "lbLinearCh0"));
			Assert.Equal("[a,b] must between [-50.0, 50.0] mV", Text(panel, "lbLinearCh1"));
			// Values written by a reset appear as plain numbers, not in the padded form a click
			// produces.
			Assert.Equal("2.5", Text(panel, "txtSourceHigh0"));
			Assert.Equal("-50", Text(panel, "txtTargetLow1"));
			Assert.Equal(new float[,] { { -2.5f, 2.5f, -2.5f, 2.5f }, { -50, 50, -50, 50 } }, module.values);
		}

		[Fact]
		public void RefusedOrUnansweredCommandsLeaveTheBoxes()
		{
			// The stand-in has one channel, so it refuses every command for channel 1.
			Module module = new Module(0, 1);
			module.linearMode = true;
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 5, 5 });
			// The read for channel 1 was refused, so its boxes stay empty.
			Assert.Equal("", Text(panel, "txtTargetLow1"));
			Enter(panel, "txtTargetLow0", "8");
			Enter(panel, "txtTargetLow1", "7");
			Click(panel);
			Assert.Equal("+008.000", Text(panel, "txtTargetLow0"));
			// Channel 0 is rewritten in the padded form. The refused channel 1 keeps the text as
			// typed.
			Assert.Equal("7", Text(panel, "txtTargetLow1"));

			// A listener that never answers: each command times out.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			// The listener queues the connection without accepting it, so connecting succeeds but
			// each read hits the one-second timeout.
			panel = Open(Connect(((IPEndPoint)silent.LocalEndpoint).Port, "87016", 0), new byte[] { 5, 5 });
			Assert.Equal("", Text(panel, "txtSourceLow0"));
			CheckBox box = (CheckBox)panel.Controls["ckLinearMap"];
			box.CheckState = CheckState.Checked;
			Assert.True(box.Checked);
			// The write failed, so the box stays ticked while the button stays disabled.
			Assert.False(panel.Controls["btnConfigLinear"].Enabled);
			// Stop releases the port for later tests.
			silent.Stop();
		}

		[Fact]
		public void TheBoxesTextIsReadAsANumber()
		{
			Module module = new Module(0, 2);
			module.linearMode = true;
			module.values[0, 3] = 9;
			LinearCtrl panel = Open(Connect(module.port, "87016", 0), new byte[] { 5, 5 });
			Enter(panel, "txtTargetLow0", "+002.500");
			Enter(panel, "txtTargetHigh0", "");
			Enter(panel, "txtTargetLow1", "abc");
			Click(panel);
			Assert.Equal(2.5f, module.values[0, 2]);
			// Str2Float reads the empty box and "abc" as 0, and "+002.500" as 2.5.
			Assert.Equal(0, module.values[0, 3]);
			Assert.Equal(0, module.values[1, 2]);
			Assert.Equal("+000.000", Text(panel, "txtTargetHigh0"));
		}

		[Fact]
		public void ProtocolOneShowsPlainNumbersAndUniversalRanges()
		{
			Module module = new Module(0, 2);
			module.linearMode = true;
			module.values[0, 0] = 2.5f;
			LinearCtrl panel = Open(Connect(module.port, "87016", 1), new byte[] { 0, 0 });
			// Under protocol 1 the module's 2.5 appears as "2.5", unpadded.
			Assert.Equal("2.5", Text(panel, "txtSourceLow0"));

			panel.UpdateLinearMap(new byte[] { 0, 0 });
			panel.UpdateLinearMap(new byte[] { 5, 5 });
			// Under protocol 1, type 5's range is [-25000, 25000] and the label ends in a space
			// instead of a unit.
			Assert.Equal("[a,b] must between [-25000, 25000] ", Text(panel, "lbLinearCh0"));
			Assert.Equal("25000", Text(panel, "txtSourceHigh0"));
			Assert.Equal(-25000, module.values[0, 0]);
		}
	}
}
