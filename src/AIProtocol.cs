using System;

namespace LANNOTRA
{
	/// <summary>
	/// The module's linear-mapping commands. Each returns 0 when the module did it and 1 when it
	/// did not answer or refused, and records the command and reply in cmd.
	/// </summary>
	public static class AIProtocol
	{
		public static short GetLinearModeStatus(CIO io, ref CmdDebug cmd, ref short value)
		{
			string reply = String.Empty;
			if ( Exchange(io, ref cmd, "LM", ref reply) != 0 || ( reply != "!0" && reply != "!1" ) )
			{
				return 1;
			}
			value = (short)( reply[1] - '0' );
			return 0;
		}

		public static short SetLinearModeStatus(CIO io, ref CmdDebug cmd, byte status)
		{
			string reply = String.Empty;
			return Exchange(io, ref cmd, "LM" + status.ToString(), ref reply);
		}

		public static short GetLinearMapConfig(CIO io, ref CmdDebug cmd, short ch, ref float a, ref float b, ref float c, ref float d)
		{
			string reply = String.Empty;
			if ( Exchange(io, ref cmd, "LC" + ch.ToString(), ref reply) != 0 )
			{
				return 1;
			}
			string[] values = reply.Substring(1).Split(',');
			if ( values.Length != 4 )
			{
				return 1;
			}
			a = Utility.Str2Float(values[0]);
			b = Utility.Str2Float(values[1]);
			c = Utility.Str2Float(values[2]);
			d = Utility.Str2Float(values[3]);
			return 0;
		}

		public static short SetLinearMapConfig(CIO io, ref CmdDebug cmd, short type, short ch, float a, float b, float c, float d)
		{
			string reply = String.Empty;
			string command = "LC" + ch.ToString() + "," + type.ToString() + "," + Utility.Float2Str(a, 3, 3) + "," +
				Utility.Float2Str(b, 3, 3) + "," + Utility.Float2Str(c, 3, 3) + "," + Utility.Float2Str(d, 3, 3);
			return Exchange(io, ref cmd, command, ref reply);
		}

		// Sends one command; only a reply that begins with "!" is a success.
		private static short Exchange(CIO io, ref CmdDebug cmd, string command, ref string reply)
		{
			cmd.command = command;
			short result = io.Send(command, ref reply);
			cmd.reply = reply;
			if ( result != 0 || !reply.StartsWith("!") )
			{
				return 1;
			}
			return 0;
		}
	}
}
