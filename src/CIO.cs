using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace LANNOTRA
{
	/// <summary>
	/// What the host program knows of the module.
	/// </summary>
	public class CModule
	{
		public string ID = String.Empty;
		public int aiCh;
		public bool autoConfig;
	}

	/// <summary>
	/// The connection to one module: one command line out, one reply line back, each ended by a
	/// carriage return. The host sets the module's settings.
	/// </summary>
	public class CIO
	{
		public CModule module = new CModule();
		public bool isOffline;
		// The type code that every channel shares on a module whose ID does not contain 87016.
		public byte TT;
		public int useProtocol;

		private NetworkStream stream;

		public CIO(string host, int port)
		{
			stream = new TcpClient(host, port).GetStream();
			stream.ReadTimeout = 1000;
		}

		/// <summary>
		/// Writes one command and reads one reply; returns 0 when a reply came, 1 when the
		/// connection closed or no reply came within a second.
		/// </summary>
		public short Send(string command, ref string reply)
		{
			StringBuilder line = new StringBuilder();
			try
			{
				byte[] data = Encoding.ASCII.GetBytes(command + "\r");
				stream.Write(data, 0, data.Length);
				// Read up to the CR ourselves; a line feed after it is skipped.
				int ch = stream.ReadByte();
				while ( ch != '\r' )
				{
					if ( ch < 0 )
					{
						return 1;
					}
					if ( ch != '\n' )
					{
						line.Append((char)ch);
					}
					ch = stream.ReadByte();
				}
			}
			catch ( IOException )
			{
				return 1;
			}
			reply = line.ToString();
			return 0;
		}
	}
}
