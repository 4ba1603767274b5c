using System;
using VL.Core;
using VL.Lib.Collections;

namespace Collections.Tests
{
    /// <summary>Does the host's part for the tests: a node's own context, and input spreads.</summary>
    static class Host
    {
        public static NodeContext NewContext() => NodeContext.CurrentRoot.CreateSubContext("Tests", Guid.NewGuid().ToString());

        public static Spread<T> SpreadOf<T>(params T[] items)
        {
            var builder = new SpreadBuilder<T>();
            foreach (var item in items)
                builder.Add(item);
            return builder.ToSpread();
        }
    }
}
