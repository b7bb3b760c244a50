// Stand-in for the analog-input module, which is a device and is not rebuilt here. It holds the
// linear-mapping switch and each channel's a, b, c, d, answers the panel's commands over TCP on
// 127.0.0.1 from what it holds, and prints each command with its reply.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ModuleStub
{
	public class Module
	{
		public bool linearMode;
		// [channel, 0..3] holds a, b, c, d.
		public float[,] values;
		public int port;

		private TcpListener listener;

		public Module(int port, int channels)
		{
			values = new float[channels, 4];
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public static void Main(string[] args)
		{
			int channels = args.Length > 1 ? int.Parse(args[1]) : 2;
			Module module = new Module(int.Parse(args[0]), channels);
			Console.WriteLine("Module stand-in on 127.0.0.1:{0} with {1} channels", module.port, channels);
			Thread.Sleep(Timeout.Infinite);
		}

		private void Listen()
		{
			while ( true )
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread thread = new Thread(() => Serve(client));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StringBuilder line = new StringBuilder();
			int ch;
			while ( ( ch = stream.ReadByte() ) >= 0 )
			{
				if ( ch == '\n' )
				{
					continue;
				}
				if ( ch != '\r' )
				{
					line.Append((char)ch);
					continue;
				}
				string command = line.ToString();
				line.Clear();
				string reply = Answer(command);
				Console.WriteLine("{0} -> {1}", command, reply);
				byte[] data = Encoding.ASCII.GetBytes(reply + "\r");
				stream.Write(data, 0, data.Length);
			}
			client.Close();
		}

		// LM, LM0, LM1, LCn and LCn,type,a,b,c,d; "?" for anything else or a channel it lacks.
		private string Answer(string command)
		{
			lock ( this )
			{
				if ( command == "LM" )
				{
					return linearMode ? "!1" : "!0";
				}
				if ( command == "LM0" || command == "LM1" )
				{
					linearMode = command == "LM1";
					return "!";
				}
				if ( !command.StartsWith("LC") )
				{
					return "?";
				}
				string[] parts = command.Substring(2).Split(',');
				int channel;
				if ( !int.TryParse(parts[0], out channel) || channel < 0 || channel >= values.GetLength(0) )
				{
					return "?";
				}
				if ( parts.Length == 1 )
				{
					return "!" + String.Join(",", Format(channel, 0), Format(channel, 1), Format(channel, 2), Format(channel, 3));
				}
				float[] given = new float[4];
				int type;
				if ( parts.Length != 6 || !int.TryParse(parts[1], out type) )
				{
					return "?";
				}
				for ( int i = 0; i < 4; i++ )
				{
					if ( !float.TryParse(parts[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out given[i]) )
					{
						return "?";
					}
				}
				for ( int i = 0; i < 4; i++ )
				{
					values[channel, i] = given[i];
				}
				return "!";
			}
		}

		private string Format(int channel, int index)
		{
			return values[channel, index].ToString(CultureInfo.InvariantCulture);
		}
	}
}
