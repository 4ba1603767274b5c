/*
 * Exposes the interleaving of a spread of sequences as a process node, caching the result and
 * rebuilding it only when the input spread changes.
 */
using System;
using System.Collections.Generic;
using VL.Core.Import;
using VL.Lib.Collections;

using _VL_Collections_.Collections.Sequence;


namespace _VL_Addons_Collections_.Collections.Sequence
{
    /// <summary>
    /// Sequence
    /// Multiplexes given sequences
    /// </summary>
    [ProcessNode(Name = "Zip")]
    public class Zip<T> : IDisposable
    {
        private bool initialized;
        private Spread<IEnumerable<T>> lastInput;
        private IEnumerable<T> output = _Operations_.CreateDefault<T>();

        /// <summary>
        /// Multiplexes given sequences
        /// </summary>
        public Zip<T> Update(Spread<IEnumerable<T>> Input_In, out IEnumerable<T> Output_Out)
        {
            // The first call always builds the output; later calls rebuild only when the new
            // spread differs from the stored one under default equality.
            if (!initialized || !EqualityComparer<Spread<IEnumerable<T>>>.Default.Equals(lastInput, Input_In))
            {
                output = global::Collections.Zip.Interleave<T>(Input_In);
                lastInput = Input_In;
                initialized = true;
            }

            Output_Out = output;

            return this;
        }

        public void Dispose()
        {
            (output as IDisposable)?.Dispose();
            output = null;
            lastInput = null;
            // Clearing the flag makes the next Update rebuild the output after disposal.
            initialized = false;
        }
    }
}
