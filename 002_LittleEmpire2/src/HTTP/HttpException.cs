/*
 * Exception type for HTTP failures, carrying only a message string.
 */
using System;

namespace HTTP
{
    /// <summary>
    /// 自定义http异常
    /// </summary>
    public class HTTPException : Exception
    {
        public HTTPException(string message) : base(message)
        {
        }
    }
}
