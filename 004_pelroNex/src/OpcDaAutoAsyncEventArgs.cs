/*
 * Holds event data as settable properties: a group handle, per-item client handles, values and
 * errors, and a count, all filled in by the code that raises the event.
 */
namespace pelroNex
{
    using System;
    using System.Runtime.CompilerServices;

    public class OpcDaAutoAsyncEventArgs : EventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpcDaAutoAsyncEventArgs()
        {
        }

        public int[] ClientItemsHandle { get; set; }

        public int Count { get; set; }

        public int[] Errors { get; set; }

        public int GroupHandle { get; set; }

        public object[] Values { get; set; }
    }
}
