/*
 * Where the Morta service is and whether this session is connected to it. The address starts from
 * the setting ALNENEX_MORTA_BASEURI (the service's own address when it is not set); the connect
 * window lets the user change it.
 */
using System;

namespace AlneNex.One.Morta.Model
{
    public class Login
    {
        public const string AddressSetting = "ALNENEX_MORTA_BASEURI";

        public string Address { get; set; } = Environment.GetEnvironmentVariable(AddressSetting) ?? "https://api.morta.io/";

        public bool IsConnected { get; set; }
    }
}
