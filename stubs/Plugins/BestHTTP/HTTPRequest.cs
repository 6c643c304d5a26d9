// Stand-in for BestHTTP's HTTPRequest / HTTPResponse over .NET's HttpClient: the answer reaches the callback on the game's frame loop (Host.Post).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public sealed class HTTPRequest
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private readonly Uri mUri;
        private readonly HTTPMethods mMethod;
        private readonly OnRequestFinishedDelegate mCallback;
        private readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            mUri = uri;
            mMethod = methodType;
            mCallback = callback;
        }

        // A form field; POST sends the fields as application/x-www-form-urlencoded.
        public void AddField(string fieldName, string value)
        {
            mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        // Starts the request and returns at once; the callback runs in a later frame.
        public HTTPRequest Send()
        {
            Task.Run(Run);
            return this;
        }

        private async Task Run()
        {
            HTTPResponse response = null;
            try
            {
                // Any HTTPMethods value other than Post goes out as GET here, whereas BestHTTP
                // sends the method it is given, such as Head, Put or Delete.
                using (HttpRequestMessage message = new HttpRequestMessage(mMethod == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, mUri))
                {
                    if (mMethod == HTTPMethods.Post)
                    {
                        message.Content = new FormUrlEncodedContent(mFields);
                    }
                    using (HttpResponseMessage answer = await Client.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] data = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        response = new HTTPResponse(data);
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the callback still runs, with a null response. BestHTTP also sets the
                // request's State and Exception, which this stub does not have.
                Debug.Log("BestHTTP: " + mMethod + " " + mUri + " failed: " + e.Message);
            }
            Host.Post(() =>
            {
                if (mCallback != null) mCallback(this, response);
            });
        }
    }

    /// <summary>
    /// Only the body is kept. BestHTTP's HTTPResponse also exposes the status code, headers and
    /// IsSuccess.
    /// </summary>
    public sealed class HTTPResponse
    {
        private string mText;

        public HTTPResponse(byte[] data)
        {
            Data = data ?? new byte[0];
        }

        public byte[] Data { get; }

        // The body read as UTF-8 text.
        public string DataAsText
        {
            get
            {
                if (mText == null) mText = Encoding.UTF8.GetString(Data);
                return mText;
            }
        }
    }
}

namespace BestHTTP.WebSocket.Frames
{
    // The frame opcodes of RFC 6455, named by src/BestHTTP/HTTPEnums.cs.
    public enum WebSocketFrameTypes : byte
    {
        Continuation = 0x0,
        Text = 0x1,
        Binary = 0x2,
        ConnectionClose = 0x8,
        Ping = 0x9,
        Pong = 0xA,
    }
}
