/*
 * Minimal HTTP server. The constructor registers the prefixes and starts listening, Run accepts
 * requests in a thread-pool loop and answers each on its own work item with the responder's string
 * as UTF-8 JSON, and Stop ends listening.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace IntegrationLib
{
    /// <summary>
    /// An HttpListener on the given prefixes; each request is answered with the text the method returns.
    /// </summary>
    public class WebServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string> _responderMethod;

        public WebServer(Func<HttpListenerRequest, string> method, params string[] prefixes)
        {
            foreach (string s in prefixes)
                _listener.Prefixes.Add(s);
            _responderMethod = method;
            // Starting here means a prefix the listener cannot take throws from the constructor,
            // before Run is called.
            _listener.Start();
        }

        public void Run()
        {
            // Run returns at once, and the accept loop lives on a pool thread until the listener
            // stops.
            ThreadPool.QueueUserWorkItem(o =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        // GetContext blocks until a request arrives and throws once Stop closes
                        // the listener, which ends the loop.
                        ctx = _listener.GetContext();
                    }
                    catch
                    {
                        return;
                    }
                    // Each request runs on its own work item, so a slow responder does not hold up
                    // accepting the next one.
                    ThreadPool.QueueUserWorkItem(c =>
                    {
                        var context = (HttpListenerContext)c;
                        try
                        {
                            byte[] buf = Encoding.UTF8.GetBytes(_responderMethod(context.Request));
                            context.Response.ContentType = "application/json; charset=utf-8";
                            context.Response.ContentLength64 = buf.Length;
                            context.Response.OutputStream.Write(buf, 0, buf.Length);
                        }
                        catch (Exception e)
                        {
                            // A responder or write failure is only logged; the finally block still
                            // closes the output stream, which finishes the response.
                            Helper.AddLogger.Error("WebServer: " + e);
                        }
                        finally
                        {
                            context.Response.OutputStream.Close();
                        }
                    }, ctx);
                }
            });
        }

        public void Stop()
        {
            // After Close the instance cannot be started again, so a new WebServer is needed to
            // listen again.
            _listener.Stop();
            _listener.Close();
        }
    }
}
