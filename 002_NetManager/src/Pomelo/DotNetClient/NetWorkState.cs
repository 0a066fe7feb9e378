using System.ComponentModel;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// define the network state while request server
    /// </summary>
    public enum NetWorkState
    {
        /// <summary>
        /// state = 0
        /// </summary>
        [Description("initial state")]
        CLOSED,
        /// <summary>
        /// state = 1
        /// </summary>
        [Description("connecting server")]
        CONNECTING,
        /// <summary>
        /// state = 2
        /// </summary>
        [Description("server connected")]
        CONNECTED,
        /// <summary>
        /// state = 3
        /// </summary>
        [Description("disconnected with server")]
        DISCONNECTED,
        /// <summary>
        /// state = 4
        /// </summary>
        [Description("connect timeout")]
        TIMEOUT,
        /// <summary>
        /// state = 5
        /// </summary>
        [Description("netwrok error")]
        ERROR,
        /// <summary>
        /// state = 6
        /// </summary>
        [Description("client initialized, not connected")]
        INITD,
    };
}
