// Stand-in for the Unity engine: WWW, a real HTTP GET on a background task that a coroutine can
// wait for.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> request;

        public WWW(string url)
        {
            request = Task.Run(async () =>
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsByteArrayAsync();
                }
            });
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get
            {
                if (!isDone || request.Status == TaskStatus.RanToCompletion)
                    return null;
                Exception e = request.Exception?.GetBaseException();
                return e == null ? "Request cancelled" : e.Message;
            }
        }

        public byte[] bytes
        {
            get { return isDone && error == null ? request.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // Sizes the texture from the PNG header (width and height are big-endian at 16 and 20).
        public void LoadImageIntoTexture(Texture2D tex)
        {
            // Only reads the PNG size into width and height and loads no pixels, unlike Unity,
            // whose LoadImageIntoTexture decodes PNG or JPG data into the texture.
            byte[] data = bytes;
            if (data.Length < 24 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
                return;
            tex.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            tex.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        }
    }
}
