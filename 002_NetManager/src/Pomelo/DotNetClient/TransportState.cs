/*
 * Transport states readHead, readBody and closed are valued 1 to 3, and 0 is unnamed.
 */
namespace Pomelo.DotNetClient
{
    public enum TransportState
    {
        readHead = 1,
        readBody = 2,
        closed = 3
    }
}
