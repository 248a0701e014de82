/*
 * Returns a new Uri equal to the given one except for its port, built through UriBuilder.
 */
/*
 * Returns a new Uri equal to the given one except for its port, built through UriBuilder.
 */
using System;

namespace SmartUpdater
{
    public static class UriExtensions
    {
        public static Uri SetPort(this Uri uri, int newPort)
        {
            var uriBuilder = new UriBuilder(uri);
            uriBuilder.Port = newPort;
            return uriBuilder.Uri;
        }
    }
}
