// Stands in for the HTTP client library's Response (namespace HTTP): the body of an answer.
namespace HTTP
{
    public class Response
    {
        private readonly byte[] bytes;

        public Response(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] Bytes
        {
            get { return bytes; }
        }
    }
}
