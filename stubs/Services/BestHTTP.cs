// Stands in for the BestHTTP plugin: a web request handed on to System.Net.Http.HttpClient, whose
// answer reaches the callback on the frame loop (at the start of a later frame). A request that
// gets no answer (no server, no network, timeout) gives the callback a null response.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        /// <summary>
        /// Frames here run faster than real time, so Send waits a moment (2 s at most) for the
        /// answer, which then reaches the callback at the start of the next frame; a slower answer
        /// comes on a later frame.
        /// </summary>
        public HTTPRequest Send()
        {
            Task.Run(Fetch).Wait(TimeSpan.FromSeconds(2));
            return this;
        }

        async Task Fetch()
        {
            HTTPResponse response = null;
            string failure = null;
            try
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                    throw new HttpRequestException("no network");
                using (HttpResponseMessage message = await client.GetAsync(uri))
                    response = new HTTPResponse(await message.Content.ReadAsByteArrayAsync());
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                failure = e.Message;
            }
            Engine.RunOnMainThread(() =>
            {
                if (failure != null)
                    Debug.Log("[HTTP] " + uri + " failed: " + failure);
                callback?.Invoke(this, response);
            });
        }
    }

    public class HTTPResponse
    {
        internal HTTPResponse(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }

        public string DataAsText => System.Text.Encoding.UTF8.GetString(Data);
    }
}
