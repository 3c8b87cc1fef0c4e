// Stands in for the Chopin server: answers the SOAP 1.1 calls of Chopin/src/Service/ChopinService.cs
// (document/literal, wrapped) over HttpListener and starts the FTP store beside it.
// Start: mono ChopinServer.exe [service URL]; settings in ChopinServer.exe.config.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Chopin.Server
{
	public class Program
	{
		private const string ServiceNamespace = "http://www.sheet-exchange.example/";
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

		private static ChopinService _service = new ChopinService();
		private static Dictionary<string, XmlSerializer> _serializers = new Dictionary<string, XmlSerializer>();

		public static void Main(string[] args)
		{
			string url = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Url"];
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["FtpFolder"]);
			Directory.CreateDirectory(folder);
			FtpStore.Start(folder, ConfigurationManager.AppSettings["FtpAddress"], int.Parse(ConfigurationManager.AppSettings["FtpPort"]));

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
			listener.Start();
			Console.WriteLine("Chopin server stand-in: service " + url + ", FTP store " + folder);
			while (true)
				Answer(listener.GetContext());
		}

		/// <summary>
		/// The SOAPAction names the call; each parameter is read from the child element of the call's
		/// element that bears its name, and the result is written as the call's name + "Result".
		/// </summary>
		private static void Answer(HttpListenerContext context)
		{
			string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
			string name = action.Substring(action.LastIndexOf('/') + 1);
			MemoryStream body = new MemoryStream();
			XmlWriter writer = XmlWriter.Create(body, new XmlWriterSettings {Encoding = new UTF8Encoding(false)});
			writer.WriteStartElement("soap", "Envelope", SoapNamespace);
			writer.WriteStartElement("soap", "Body", SoapNamespace);
			try
			{
				MethodInfo method = typeof(ChopinService).GetMethod(name);
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlNode call = request.GetElementsByTagName(name, ServiceNamespace)[0];
				ParameterInfo[] parameters = method.GetParameters();
				object[] values = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					XmlElement element = call[parameters[i].Name, ServiceNamespace];
					if (element != null)
						values[i] = Serializer(parameters[i].ParameterType, parameters[i].Name).Deserialize(new XmlNodeReader(element));
				}
				object result = method.Invoke(_service, values);
				writer.WriteStartElement(name + "Response", ServiceNamespace);
				if (result != null)
					Serializer(method.ReturnType, name + "Result").Serialize(writer, result);
				writer.WriteEndElement();
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				writer.WriteStartElement("soap", "Fault", SoapNamespace);
				writer.WriteElementString("faultcode", "soap:Server");
				writer.WriteElementString("faultstring", (ex.InnerException ?? ex).Message);
				writer.WriteEndElement();
			}
			writer.WriteEndDocument();
			writer.Flush();
			Console.WriteLine(name + (context.Response.StatusCode == 500 ? ": fault" : ""));
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			body.WriteTo(context.Response.OutputStream);
			context.Response.Close();
		}

		/// <summary>
		/// One serializer per element name and type, kept: every element in the service namespace.
		/// </summary>
		private static XmlSerializer Serializer(Type type, string element)
		{
			XmlSerializer serializer;
			if (!_serializers.TryGetValue(element + type, out serializer))
			{
				serializer = new XmlSerializer(type, null, new Type[0], new XmlRootAttribute(element) {Namespace = ServiceNamespace}, ServiceNamespace);
				_serializers[element + type] = serializer;
			}
			return serializer;
		}
	}
}
