using OpenNETCF.Net.NetworkInformation;

namespace C5Token
{
    public static class MachineInfoHelper
    {
        /// <summary>
        /// Endereço físico da primeira interface de rede que tem um; vazio quando nenhuma tem.
        /// </summary>
        public static string MacAddress
        {
            get
            {
                foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string mac = item.GetPhysicalAddress().ToString();
                    if (mac.Trim('0').Length > 0)
                    {
                        return mac;
                    }
                }
                return "";
            }
        }
    }
}
