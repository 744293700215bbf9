using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace schemas.syravex.com._2010._04._12.NextivaWS
{
    /// <summary>
    /// Traces the SOAP messages of an endpoint into files of a folder: level 1 writes each
    /// message's action, a higher level the whole message. The folder keeps at most the given
    /// number of files; the oldest go first.
    /// </summary>
    public class SOAPInterceptor_TraceBehavior : IEndpointBehavior, IDispatchMessageInspector
    {
        private readonly int m_traceLevel;
        private readonly string m_tracePath;
        private readonly int m_maxTraceFiles;
        private readonly object m_lock = new object();

        /// <summary>
        /// Traces at <paramref name="traceLevel"/> into <paramref name="tracePath"/>, keeping at most
        /// <paramref name="maxTraceFiles"/> files.
        /// </summary>
        public SOAPInterceptor_TraceBehavior(int traceLevel, string tracePath, int maxTraceFiles)
        {
            m_traceLevel = traceLevel;
            m_tracePath = tracePath;
            m_maxTraceFiles = maxTraceFiles;
        }

        /// <summary>Adds the tracer to the endpoint's dispatcher.</summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        /// <summary>Nothing to add to the binding.</summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        /// <summary>Nothing to do on the client side.</summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>Nothing to check.</summary>
        public void Validate(ServiceEndpoint endpoint) { }

        /// <summary>Traces the request.</summary>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            Trace(ref request, "request");
            return null;
        }

        /// <summary>Traces the reply.</summary>
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            Trace(ref reply, "reply");
        }

        private void Trace(ref Message message, string kind)
        {
            if (message == null || m_traceLevel <= 0 || string.IsNullOrEmpty(m_tracePath))
            {
                return;
            }
            string text;
            if (m_traceLevel == 1)
            {
                text = message.Headers.Action;
            }
            else
            {
                // A message reads once: trace a copy and hand on another.
                MessageBuffer buffer = message.CreateBufferedCopy(int.MaxValue);
                message = buffer.CreateMessage();
                text = buffer.CreateMessage().ToString();
            }
            lock (m_lock)
            {
                Directory.CreateDirectory(m_tracePath);
                string name = string.Format("{0:yyyyMMdd_HHmmss_fffffff}_{1}_{2}.xml", DateTime.UtcNow, kind, Guid.NewGuid().ToString("N").Substring(0, 8));
                File.WriteAllText(Path.Combine(m_tracePath, name), text);
                FileInfo[] files = new DirectoryInfo(m_tracePath).GetFiles("*.xml").OrderBy(f => f.Name).ToArray();
                for (int i = 0; i < files.Length - m_maxTraceFiles; i++)
                {
                    files[i].Delete();
                }
            }
        }
    }
}
