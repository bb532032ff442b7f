/*
 * Turns the platform connectivity service into a yes/no internet check and a change event that
 * carries the new state as a bool. On the "Test" runtime platform no service is resolved, and the
 * connection always counts as available. On any other platform the resolved IConnectivity's change
 * event is passed on with a fresh check, until Dispose detaches the handler.
 */
using System;
using Peldavik.Xamarin.Core.DependencyInjection;
using Peldavik.Xamarin.Core.Essentails;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Peldavik.Xamarin.Core.Network
{
    public class NetworkService : INetworkService, IDisposable
    {
        /// <summary>
        /// Set only when the platform is "Test". Connectivity then stays null, so every member
        /// tests this flag before touching it.
        /// </summary>
        readonly bool IsUnknownPlatfrom;
        public event EventHandler<bool> ConnectivityChanged;
        readonly IConnectivity Connectivity;

        public bool IsConnected => IsInternetAvailable();

        public NetworkService()
        {
            if (Device.RuntimePlatform.Equals("Test"))
            {
                IsUnknownPlatfrom = true;
                return;
            }
            Connectivity = IocHelper.Resolve<IConnectivity>();
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Re-reads NetworkAccess instead of using the event args, so subscribers get true only for
        /// full Internet access.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (ConnectivityChanged != null && !IsUnknownPlatfrom)
            {
                ConnectivityChanged(this, IsInternetAvailable());
            }
        }

        private bool IsInternetAvailable()
        {
            if (IsUnknownPlatfrom)
                return true;
            // Only NetworkAccess.Internet counts; ConstrainedInternet, Local, None and Unknown all
            // give false.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            // Null on the "Test" platform, where no handler was attached.
            if (Connectivity != null)
            {
                Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            }
        }
    }
}
