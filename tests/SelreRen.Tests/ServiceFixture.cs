using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelreRen.Tests
{
    /// <summary>
    /// The service as the host joins it, on a fresh SQLite file holding one activated tablet:
    /// tests call it over SOAP through the ILocalServices and IShopServices endpoints.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const string CPUID = "CPU-1";
        public readonly Uri BaseAddress;
        public readonly ILocalServices Local;
        public readonly IShopServices Shop;
        readonly ServiceHost host;

        public ServiceFixture()
        {
            var dir = Path.Combine(Path.GetTempPath(), "selreren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir + Path.DirectorySeparatorChar);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/SelreRen/");
            host = ServiceHostFactory.Create(BaseAddress);
            host.Open();
            // Mono leaves an ambient transaction on the thread that opened the host; the seeding below runs on it.
            System.Transactions.Transaction.Current = null;
            Local = new ChannelFactory<ILocalServices>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(new Uri(BaseAddress, "local"))).CreateChannel();
            Shop = new ChannelFactory<IShopServices>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(new Uri(BaseAddress, "shop"))).CreateChannel();
            Seed(db => db.Devices.Add(new Device { DeviceID = 1, ProductKey = "KEY-1", CPUID = CPUID, Status = (int)DeviceStatus.Activated, ExpirationDate = "1499/12/29" }));
        }

        /// <summary>A token as the tablet makes it: the time now, yyyyMMddHHmmss, times 3593.</summary>
        public static SecurityToken Token(string cpuid = CPUID, DateTime? at = null)
        {
            var key = long.Parse((at ?? DateTime.Now).ToString("yyyyMMddHHmmss")) * 3593;
            return new SecurityToken { CPUID = cpuid, Key = key.ToString() };
        }

        public void Seed(Action<sacEntities> add)
        {
            using (var db = sacEntities.Context())
            {
                add(db);
                db.SaveChanges();
            }
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
