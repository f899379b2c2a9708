// Stand-in for the OpenNETCF library, which no registry here serves: only the members that
// C5Token.MachineInfoHelper calls, handing on to System.Net.NetworkInformation.
using System.Linq;

namespace OpenNETCF.Net.NetworkInformation
{
    public class NetworkInterface
    {
        private readonly System.Net.NetworkInformation.NetworkInterface adaptador;

        private NetworkInterface(System.Net.NetworkInformation.NetworkInterface adaptador)
        {
            this.adaptador = adaptador;
        }

        public static NetworkInterface[] GetAllNetworkInterfaces()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Select(adaptador => new NetworkInterface(adaptador)).ToArray();
        }

        public System.Net.NetworkInformation.PhysicalAddress GetPhysicalAddress()
        {
            return adaptador.GetPhysicalAddress();
        }
    }
}
