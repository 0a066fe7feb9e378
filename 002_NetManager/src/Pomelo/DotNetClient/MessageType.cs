/*
 * Message kinds with explicit values from MSG_REQUEST (0) to MSG_PUSH (3).
 */
namespace Pomelo.DotNetClient
{
    public enum MessageType
    {
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    };
}
