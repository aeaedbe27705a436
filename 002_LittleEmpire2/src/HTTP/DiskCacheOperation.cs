/*
 * Holds a Request together with flags for async and binary handling.
 */
using UnityEngine;

namespace HTTP
{
    /// <summary>
    /// 磁盘缓存
    /// </summary>
    public class DiskCacheOperation
    {
        public bool Async;

        public bool IsBinary;
        public Request request;
    }
}
