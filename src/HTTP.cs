using System.Net;

namespace InnoLock
{
    class HTTP
    {
        // Posts the form-encoded data to the url and returns the body of the answer
        public static string HttpPost( string url, string data )
        {
            using ( WebClient client = new WebClient() )
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString( url, data );
            }
        }
    }
}
