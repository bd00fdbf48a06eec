/*
 * Declares an internal, serializable enum that tells light tags from heavy ones.
 */
using System;

namespace MelmeFen.Realtime
{
    [Serializable]
    internal enum TagType
    {
        /// <summary>
        /// Light has the implicit value 0, so it is the default.
        /// </summary>
        Light,
        Heavy
    }
}
