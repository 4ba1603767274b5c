using System.Collections.Generic;
using System.Linq;

namespace Collections
{
    public static class Zip
    {
        /// <summary>
        /// Multiplexes the sequences, taking them in turn: the first item of each, then the second
        /// of each, and so on. A sequence that ends drops out and the others go on, so no item is
        /// lost. Lazy: nothing is read before the result is enumerated.
        /// </summary>
        public static IEnumerable<T> Interleave<T>(IEnumerable<IEnumerable<T>> sequences)
        {
            var enumerators = sequences.Select(sequence => sequence.GetEnumerator()).ToList();
            try
            {
                while (enumerators.Count > 0)
                {
                    for (int i = 0; i < enumerators.Count;)
                    {
                        if (enumerators[i].MoveNext())
                        {
                            yield return enumerators[i].Current;
                            i++;
                        }
                        else
                        {
                            enumerators[i].Dispose();
                            enumerators.RemoveAt(i);
                        }
                    }
                }
            }
            finally
            {
                foreach (var enumerator in enumerators)
                    enumerator.Dispose();
            }
        }
    }
}
