/*
 * Returns a new Uri equal to the given one except for its port, built through UriBuilder.
 */
using System;

namespace SmartUpdater
{
    // Quick extensions for Uri to change certain parts of it without writing that long scrolling statement.
    public static class UriExtensions
    {
        // Change port of a Uri, for service operations where port number is dynamic.
        // Ex. Change port from 50128, in anyuri var holding http://localhost:50128/MAIN/VerTracker,
        // to port 50000.
        // Path will be same.
        public static Uri SetPort(this Uri uri, int newPort)
        {
            var uriBuilder = new UriBuilder(uri);
            uriBuilder.Port = newPort;
            return uriBuilder.Uri;
        }
    }
}
