// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: the byte comparison that
// src/UC_Dynamic/DataCenter.cs (PluginClass.Transfer_Command) matches incoming commands with.
using System;

namespace CS_CommonAPI
{
    /// <summary>
    /// Helpers for the byte commands passed between host and plug-in.
    /// </summary>
    public static class C_API
    {
        /// <summary>
        /// Compares length bytes of source and target, both starting at offset, and returns 0 if they are the
        /// same, otherwise a negative number if source is the smaller (the first differing byte is smaller, or
        /// source ends first) and a positive one if it is the larger. An array too short for the range is not an
        /// error: it simply compares as shorter, so a short command never matches. E.g. the caller's
        /// CompareBytes(incoming, header, 0, 8) == 0 means "incoming starts with the 8 bytes of header".
        /// </summary>
        public static int CompareBytes(byte[] source, byte[] target, int offset, int length)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", offset, "Must not be negative.");
            }
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length", length, "Must not be negative.");
            }

            for (long i = offset; i < (long)offset + length; i++)
            {
                bool inSource = i < source.Length;
                bool inTarget = i < target.Length;
                if (!inSource || !inTarget)
                {
                    if (inSource == inTarget)
                    {
                        return 0;
                    }
                    return inSource ? 1 : -1;
                }
                int difference = source[i] - target[i];
                if (difference != 0)
                {
                    return difference;
                }
            }
            return 0;
        }
    }
}
