// Stand-in for the groupware server that the desktop client talks to: a small HTTP listener on
// 127.0.0.1 that answers the client's SOAP batch calls with PHP-serialized text, the host lookup
// and the autologin page. Usage: mono Server.exe <port> <dataFolder>
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace StandInServer
{
	public static class Program
	{
		static Functions functions;

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: mono Server.exe <port> <dataFolder>");
				return 1;
			}
			int port = int.Parse(args[0]);
			functions = new Functions(Store.Open(args[1]), "127.0.0.1:" + port);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Stand-in server on http://127.0.0.1:" + port + "/, data in " + Path.GetFullPath(args[1]));
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(delegate { Handle(context); });
			}
		}

		static void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				string path = request.Url.AbsolutePath;
				string contentType = "text/xml; charset=utf-8";
				string answer;
				if (request.HttpMethod == "POST")
				{
					string body;
					using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						body = reader.ReadToEnd();
					}
					answer = Soap.Answer(body, functions, request.UserAgent ?? "");
				}
				else if (path.EndsWith("/get_responsible_host.php"))
				{
					answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><response><host>"
						+ SecurityElement.Escape(functions.ResponsibleHost(request.QueryString["login"])) + "</host></response>";
				}
				else if (path == "/autologin")
				{
					contentType = "text/html; charset=utf-8";
					answer = functions.AutologinPage(request.QueryString["sid"]);
				}
				else
				{
					response.StatusCode = 404;
					contentType = "text/plain";
					answer = "Not found";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				response.ContentType = contentType;
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				try
				{
					response.StatusCode = 500;
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				response.Close();
			}
		}
	}
}
