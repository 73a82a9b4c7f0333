// Stand-in for the licence web service, which can't be had here. It listens on
// http://127.0.0.1:PORT/, prints the order ID and host IDs of each GetLicense request, and
// refuses every one: it holds no orders, so each gets the SOAP fault with reason 3
// (ObjectNotFound). It hands out no license.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace SelroVik.LicenseActivator.Stubs
{
    /// <summary>
    /// The licence web service stand-in.
    /// </summary>
    public static class Program
    {
        private const string ServiceNamespace = "http://x-formation.com/licservice";

        private const string Fault =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Client</faultcode><faultstring>Order not found.</faultstring>" +
            "<detail><reason>3</reason></detail>" +
            "</soap:Fault></soap:Body></soap:Envelope>";

        /// <summary>
        /// Serves until the process is ended.
        /// </summary>
        /// <param name="args">The port to listen on</param>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono LicService.exe PORT");
                return 2;
            }

            string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Licence service stand-in listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    PrintRequest(context.Request);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Unreadable request: " + ex.Message);
                }

                byte[] body = Encoding.UTF8.GetBytes(Fault);
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static void PrintRequest(HttpListenerRequest request)
        {
            var document = new XmlDocument();
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                document.Load(reader);

            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("l", ServiceNamespace);
            XmlNode orderId = document.SelectSingleNode("//l:GetLicense/l:orderId", names);
            Console.WriteLine("GetLicense order ID: " + (orderId == null ? "(none)" : orderId.InnerText));
            foreach (XmlNode hostid in document.SelectNodes("//l:GetLicense/l:hostids/l:Hostid", names))
            {
                Console.WriteLine("  host ID " + hostid.SelectSingleNode("l:Type", names).InnerText
                    + ": " + hostid.SelectSingleNode("l:Value", names).InnerText);
            }
        }
    }
}
