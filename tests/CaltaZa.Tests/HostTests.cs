/*
 * Plays the host side of the named pipe "CaltaZaPipe": a server stream waits for
 * PipeClient.Start("-pipe", ...) to connect, then writes requests as UTF-16 strings of
 * semicolon-separated tokens. In these requests "-f;" precedes a path to open and "-c" asks for a
 * compile. Pump keeps the message loop running while a test waits for tabs to appear. The drag
 * tests raise the form's protected drag handlers with a file-drop data object. All tests share one
 * folder under the temp path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CaltaZa;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using Xunit;

// The host's pipe requests and files dropped on the main window.
public class HostTests
{
	static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CaltaZaHostTests")).FullName;

	static string Write(string name)
	{
		string path = Path.Combine(dir, name);
		File.WriteAllText(path, "float4 main() : SV_Target { return 0; }\n");
		return path;
	}

	static object Field(MainForm form, string name)
	{
		return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	static List<string> OpenFiles(MainForm form)
	{
		var files = new List<string>();
		foreach (BaseDocument doc in ((DocumentManager)Field(form, "codeDocumentManager")).View.Documents)
		{
			files.Add(((EditorForm)doc.Form).FileName);
		}
		return files;
	}

	static void Pump(Func<bool> done, int ms = 10000)
	{
		// Returns once done is true or ms milliseconds have passed. With () => false it becomes a
		// plain wait that still pumps messages.
		for (var watch = Stopwatch.StartNew(); !done() && watch.ElapsedMilliseconds < ms; Thread.Sleep(20))
		{
			Application.DoEvents();
		}
	}

	static void Send(NamedPipeServerStream host, string request)
	{
		// Encoding.Unicode is UTF-16 little-endian, two bytes per character.
		byte[] data = Encoding.Unicode.GetBytes(request);
		host.Write(data, 0, data.Length);
		host.Flush();
	}

	static DragEventArgs Drag(MainForm form, string raise, params string[] files)
	{
		var data = new DataObject();
		data.SetData(DataFormats.FileDrop, files);
		var e = new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.None);
		// Looked up on Control but invoked on the form, so MainForm's overrides run. The returned
		// args carry the Effect the handler chose.
		typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { e });
		return e;
	}

	[Fact]
	public void PipeRequestsOpenAndCompile()
	{
		string a = Write("a.eff"), b = Write("b.eff");
		using (var host = new NamedPipeServerStream("CaltaZaPipe", PipeDirection.Out))
		using (var form = new MainForm())
		{
			form.Show();
			// Joined as MainForm does for -pipe.
			var handler = (StringEventHandler)Delegate.CreateDelegate(typeof(StringEventHandler), form, "PipeClient_ReceivedMessage");
			PipeClient.ReceivedMessage += handler;
			try
			{
				PipeClient.Start("-pipe", 1000);
				host.WaitForConnection();
				Send(host, "-f;" + a);
				Pump(() => OpenFiles(form).Count == 1);
				// A file of no known effect type opens no tab, and so nothing is compiled; the
				// requests after it still come.
				string u = Path.Combine(dir, "u.eff");
				File.WriteAllText(u, "<Effect/>\r\n<Type>Unknown</Type>\r\n");
				Send(host, "-c;-f;" + u);
				// Gives the unknown-type request time to be handled before the next request is
				// sent.
				Pump(() => false, 500);
				Send(host, "-c;-f;" + b);
				Pump(() => OpenFiles(form).Count == 2);
				// A missing path opens nothing, so the list stays a then b. The compile message
				// comes from the -c request for b.
				Send(host, "-f;" + Path.Combine(dir, "missing.eff"));
				Pump(() => false, 1000);
				Assert.Equal(new[] { a, b }, OpenFiles(form));
				Assert.Contains("Compiling HLSL", ((Control)Field(form, "messageMemoEdit")).Text);
			}
			finally
			{
				PipeClient.ReceivedMessage -= handler;
				PipeClient.Dispose();
			}
		}
	}

	[Fact]
	public void PipeWithoutHostGivesUp()
	{
		var watch = Stopwatch.StartNew();
		PipeClient.Start("-pipe", 1000);
		// With no server, Start still returns, after at least 2.5 seconds and within 10.
		Assert.InRange(watch.ElapsedMilliseconds, 2500, 10000);
	}

	[Fact]
	public void PipeRequestTokens()
	{
		string a = Write("a.eff");
		var received = new List<string>();
		var done = new ManualResetEventSlim();
		// Each call is recorded as the path and the compile flag joined by a space.
		StringEventHandler handler = (message, compile) => { received.Add(message + " " + compile); done.Set(); };
		PipeClient.ReceivedMessage += handler;
		using (var host = new NamedPipeServerStream("CaltaZaPipe", PipeDirection.Out))
		{
			try
			{
				PipeClient.Start("-pipe", 1000);
				host.WaitForConnection();
				// A missing file's path is skipped; -c holds for the whole request.
				Send(host, "-f;" + Path.Combine(dir, "missing.eff") + ";-c;-f;" + a);
				done.Wait(10000);
				Assert.Equal(new[] { a + " True" }, received);
			}
			finally
			{
				PipeClient.ReceivedMessage -= handler;
				PipeClient.Dispose();
			}
		}
	}

	[Fact]
	public void PipeReadingEndsWhenHostCloses()
	{
		var host = new NamedPipeServerStream("CaltaZaPipe", PipeDirection.Out);
		PipeClient.Start("-pipe", 1000);
		host.WaitForConnection();
		host.Dispose();
		Thread.Sleep(300);
		// Each new read takes a new buffer; none is started once the pipe is closed.
		var received = typeof(PipeClient).GetField("received", BindingFlags.NonPublic | BindingFlags.Static);
		object buffer = received.GetValue(null);
		Thread.Sleep(300);
		Assert.Same(buffer, received.GetValue(null));
		PipeClient.Dispose();
	}

	[Fact]
	public void DroppedEffectFilesOpen()
	{
		string a = Write("a.eff"), c = Write("c.fx");
		using (var form = new MainForm())
		{
			form.Show();
			// Both .eff and .fx files make the drag enter report Copy, and the drop opens them in
			// drop order.
			Assert.Equal(DragDropEffects.Copy, Drag(form, "OnDragEnter", a, c).Effect);
			Drag(form, "OnDragDrop", a, c);
			Assert.Equal(new[] { a, c }, OpenFiles(form));
			// The drop ended the drag image, so the next drag can begin one.
			Assert.True(DragImage.ImageList_BeginDrag(((ImageList)Field(form, "dragImageList")).Handle, 0, 0, 0));
			DragImage.ImageList_EndDrag();
		}
	}

	[Fact]
	public void DroppedTextFileIsRefused()
	{
		string t = Write("notes.txt");
		using (var form = new MainForm())
		{
			form.Show();
			// A .txt file gets None, and dropping it opens no tab.
			Assert.Equal(DragDropEffects.None, Drag(form, "OnDragEnter", t).Effect);
			Drag(form, "OnDragDrop", t);
			Assert.Empty(OpenFiles(form));
		}
	}
}
