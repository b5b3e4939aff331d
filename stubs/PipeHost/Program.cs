// Stands in for the host program's end of the "CaltaZaPipe" named pipe that CaltaZa -pipe connects to.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace PipeHost
{
	/// <summary>
	/// Creates the pipe, waits for the editor and sends each request given on the command line,
	/// e.g. "-c;-f;/path/b.eff", as UTF-16 text.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			using (NamedPipeServerStream pipe = new NamedPipeServerStream("CaltaZaPipe", PipeDirection.Out))
			{
				Console.WriteLine("waiting for the editor");
				pipe.WaitForConnection();
				try
				{
					foreach (string request in args)
					{
						// The editor connects before its window exists and can only take a request
						// once it is shown; the pause also keeps requests apart on the byte stream.
						Thread.Sleep(3000);
						byte[] data = Encoding.Unicode.GetBytes(request);
						pipe.Write(data, 0, data.Length);
						pipe.Flush();
						Console.WriteLine("sent " + request);
					}
				}
				catch (IOException)
				{
					Console.WriteLine("the editor closed the pipe");
				}
				Thread.Sleep(1000);
			}
		}
	}
}
