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

        // Set when the request failed without an answer; the callback then gets a null response.
        public Exception Exception { get; private set; }

        // A form field; POST, PUT and PATCH send the fields as application/x-www-form-urlencoded.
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
                using (HttpRequestMessage message = new HttpRequestMessage(ToHttpMethod(mMethod), mUri))
                {
                    if (mMethod == HTTPMethods.Post || mMethod == HTTPMethods.Put || mMethod == HTTPMethods.Patch)
                    {
                        message.Content = new FormUrlEncodedContent(mFields);
                    }
                    using (HttpResponseMessage answer = await Client.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] data = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        response = new HTTPResponse((int)answer.StatusCode, data);
                    }
                }
            }
            catch (Exception e)
            {
                Exception = e;
                Debug.Log("BestHTTP: " + mMethod + " " + mUri + " failed: " + e.Message);
            }
            Host.Post(() =>
            {
                if (mCallback != null) mCallback(this, response);
            });
        }

        private static HttpMethod ToHttpMethod(HTTPMethods method)
        {
            switch (method)
            {
                case HTTPMethods.Head: return HttpMethod.Head;
                case HTTPMethods.Post: return HttpMethod.Post;
                case HTTPMethods.Put: return HttpMethod.Put;
                case HTTPMethods.Delete: return HttpMethod.Delete;
                case HTTPMethods.Patch: return HttpMethod.Patch;
                default: return HttpMethod.Get;
            }
        }
    }

    public sealed class HTTPResponse
    {
        private string mText;

        public HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; }

        public byte[] Data { get; }

        public bool IsSuccess
        {
            get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
        }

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
