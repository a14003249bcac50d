using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.Web.Hosting;

namespace SelreRen.Host
{
    /// <summary>
    /// Builds the ServiceHost that does IIS's part: basicHttpBinding (SOAP 1.1) endpoints for both
    /// contracts, and HttpContext.Current set from the HTTP request headers for each call.
    /// </summary>
    public static class ServiceHostFactory
    {
        /// <summary>Returns the host for LocalServices at baseAddress, ready to Open.</summary>
        public static ServiceHost Create(Uri baseAddress)
        {
            KeepProgramConfiguration();
            var host = new ServiceHost(typeof(LocalServices), baseAddress);
            // One binding instance per endpoint: under Mono, endpoints sharing one never answer on the second.
            host.AddServiceEndpoint(typeof(ILocalServices), Binding(), "local");
            host.AddServiceEndpoint(typeof(IShopServices), Binding(), "shop");
            host.Description.Behaviors.Add(new HttpContextBehavior());
            foreach (var operation in host.Description.Endpoints.SelectMany(e => e.Contract.Operations))
                if (operation.SyncMethod?.ReturnType == typeof(object))
                    operation.Behaviors.Add(new JsonAsText());
            return host;
        }

        /// <summary>
        /// Under Mono, System.Web's runtime (which Entity Framework touches) swaps in the web
        /// configuration system, which cannot see this program's config file as IIS sees Web.config:
        /// the runtime is started here and the program's own configuration put back.
        /// </summary>
        static void KeepProgramConfiguration()
        {
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var programConfiguration = field?.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            if (programConfiguration != null && programConfiguration.GetType().Name == "ClientConfigurationSystem")
                field.SetValue(null, programConfiguration);
        }

        static BasicHttpBinding Binding()
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }

        /// <summary>Adds the HttpContext initializer to every operation of every endpoint, and the fault pass-through.</summary>
        class HttpContextBehavior : IServiceBehavior
        {
            public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }

            public void Validate(ServiceDescription description, ServiceHostBase host) { }

            public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
            {
                foreach (var dispatcher in host.ChannelDispatchers.OfType<ChannelDispatcher>())
                {
                    dispatcher.ErrorHandlers.Add(new FaultPassThrough());
                    foreach (var endpoint in dispatcher.Endpoints)
                        foreach (var operation in endpoint.DispatchRuntime.Operations)
                            operation.CallContextInitializers.Add(new HttpContextInitializer());
                }
            }
        }

        /// <summary>
        /// Sends a FaultException that an operation throws as that fault, as .NET's WCF does; Mono's
        /// answers any fault not declared on the contract as an internal error.
        /// </summary>
        class FaultPassThrough : IErrorHandler
        {
            public bool HandleError(Exception error) => false;

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                var faultException = error as FaultException;
                if (faultException != null)
                    fault = Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action);
            }
        }

        /// <summary>Sets HttpContext.Current from the call's HTTP headers, as IIS with ASP.NET compatibility would.</summary>
        class HttpContextInitializer : ICallContextInitializer
        {
            public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
            {
                object property;
                var headers = message.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property)
                    ? ((HttpRequestMessageProperty)property).Headers
                    : new WebHeaderCollection();
                HttpContext.Current = new HttpContext(new Request(headers));
                return null;
            }

            public void AfterInvoke(object correlationState)
            {
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// Operations answering `object` (the Touch API's JSON, a JObject or JArray) answer the JSON text: the
        /// data contract serializer cannot write Json.NET's objects, and IIS's webHttp JSON is not served here.
        /// </summary>
        class JsonAsText : IOperationBehavior
        {
            public void AddBindingParameters(OperationDescription operation, BindingParameterCollection parameters) { }
            public void ApplyClientBehavior(OperationDescription operation, ClientOperation client) { }
            public void Validate(OperationDescription operation) { }

            public void ApplyDispatchBehavior(OperationDescription operation, DispatchOperation dispatch)
            {
                dispatch.Formatter = new Formatter(dispatch.Formatter);
            }

            class Formatter : IDispatchMessageFormatter
            {
                readonly IDispatchMessageFormatter inner;
                public Formatter(IDispatchMessageFormatter inner) { this.inner = inner; }

                public void DeserializeRequest(Message message, object[] parameters) => inner.DeserializeRequest(message, parameters);

                public Message SerializeReply(MessageVersion version, object[] parameters, object result) =>
                    inner.SerializeReply(version, parameters, result is Newtonsoft.Json.Linq.JToken json ? json.ToString(Newtonsoft.Json.Formatting.None) : result);
            }
        }

        /// <summary>A worker request that answers only the request headers.</summary>
        class Request : SimpleWorkerRequest
        {
            readonly WebHeaderCollection headers;

            // Empty paths throw in SimpleWorkerRequest, so the service's own page stands in.
            public Request(WebHeaderCollection headers)
                : base("/", AppDomain.CurrentDomain.BaseDirectory, "LocalServices.svc", "", TextWriter.Null)
            {
                this.headers = headers;
            }

            public override string GetKnownRequestHeader(int index)
            {
                return headers[GetKnownRequestHeaderName(index)];
            }

            public override string GetUnknownRequestHeader(string name)
            {
                return headers[name];
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                return headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0)
                    .Select(name => new[] { name, headers[name] }).ToArray();
            }
        }
    }
}
