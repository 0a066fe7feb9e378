/*
 * Protocol states start at 1, so default(ProtocolState) matches no member.
 */
namespace Pomelo.DotNetClient
{
    public enum ProtocolState
    {
        start = 1,
        handshaking = 2,
        working = 3,
        closed = 4
    }
}
