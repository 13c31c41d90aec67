/*
 * Selects how NEcrPosDriver.Connect reaches the terminal; Ethernet is its only member.
 */
using com.dramemex.EcrPosDriver;

namespace EcrPosDriver.NET.Lib
{
    enum NEcrPosDriverType
    {
        ViaEthernet,
    }
}
