/*
 * Unique ids for the X-Request-ID and X-Correlation-ID headers.
 */
using System;

namespace LorbeZo.Diagnostic
{
    public static class UID
    {
        public static string Generate()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
