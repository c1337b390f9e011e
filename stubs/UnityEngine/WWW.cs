// Stand-in for the engine's UnityEngine.WWW (a real, blocking HTTP GET through System.Net.Http).
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        /// <summary>
        /// Blocks until reply or 5-second timeout; Unity's WWW loads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using (HttpResponseMessage response = s_client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    text = Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                text = string.Empty;
                error = e.Message;
            }
            isDone = true;
        }

        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                // Only a PNG header's size is read; Unity decodes the image.
                if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    return new Texture2D(ReadInt(b, 16), ReadInt(b, 20));
                return new Texture2D(2, 2);
            }
        }

        static int ReadInt(byte[] b, int offset)
        {
            return (b[offset] << 24) | (b[offset + 1] << 16) | (b[offset + 2] << 8) | b[offset + 3];
        }
    }
}
