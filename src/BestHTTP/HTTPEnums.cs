/*
 * Small enums and one interface for the HTTP layer: request methods, supported protocols,
 * authentication types and form encodings. IWebSocketFrameWriter pairs a frame type with Get,
 * which returns that frame as a byte array.
 */
namespace BestHTTP
{
    public enum HTTPMethods : int
    {
        Get = 0,
        Head = 1,
        Post = 2,
        Put = 3,
        Delete = 4,
        Patch = 5,
    }

    internal enum SupportedProtocols : int
    {
        HTTP = 0,
        WebSocket = 1,
    }
}

namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes : int
    {
        Unknown = 0,
        Basic = 1,
        Digest = 2,
    }
}

namespace BestHTTP.Forms
{
    public enum HTTPFormUsage : int
    {
        Automatic = 0,
        UrlEncoded = 1,
        Multipart = 2,
        Unity = 3,
    }
}

namespace BestHTTP.WebSocket.Frames
{
    public interface IWebSocketFrameWriter
    {
        WebSocketFrameTypes Type { get; }

        byte[] Get();
    }
}
