/*
 * Checks three things: the add-on initializer's collected dependency and path, that the
 * application entry's Update returns the entry itself, and the ordered dictionary's TryAdd. For
 * TryAdd, the tests expect the order of adding to be kept and a key that is already there to be
 * refused with its value unchanged. With apply false, TryAdd reports true but leaves the
 * dictionary as it was.
 */
using System.Linq;
using _VL_Addons_Collections_;
using _VL_Addons_Collections_.__auto;
using VL.Core;
using Xunit;
using OrderedDictionaryOperations = _VL_Addons_Collections_.Collections.OrderedDictionary._Operations_;

namespace Collections.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void Initializer_CollectsTheCoreLibraryAndTheAddOnPath()
        {
            var collector = new DependencyCollector();

            AssemblyInitializer<CCFyjGPWumXQRaLgGRwCdVInitializer>.Default.CollectDependencies(collector);

            // Assert.Single fails unless exactly one item was collected, and it returns that item,
            // so the same-instance check also pins the count.
            Assert.Same(AssemblyInitializer<_VL_CoreLib_.LMFQrbYrtQvO4pn4vSywS3Initializer>.Default, Assert.Single(collector.Dependencies));
            Assert.Equal(("", "VL.Addons.Collections"), Assert.Single(collector.Paths));
        }

        [Fact]
        public void Application_IsCreatedAndUpdated()
        {
            var application = VL_Addons_CollectionsApplication_V68u5aMr4IPOkXnerfYhy4.Create(NodeContext.CurrentRoot);

            Assert.Same(application, application.Update());
        }

        [Fact]
        public void OrderedDictionary_TryAddKeepsTheOrderOfAdding()
        {
            var dictionary = OrderedDictionaryOperations.CreateDefault<string, int>();

            OrderedDictionaryOperations.TryAdd(dictionary, "b", 2, true, out dictionary, out var addedB);
            OrderedDictionaryOperations.TryAdd(dictionary, "a", 1, true, out dictionary, out var addedA);

            Assert.True(addedB && addedA);
            Assert.Equal(new[] { ("b", 2), ("a", 1) }, dictionary.Select(e => (e.Key, e.Value)));
        }

        [Fact]
        public void OrderedDictionary_TryAddFailsOnAKeyThereAndAddsNothingWithoutApply()
        {
            var dictionary = OrderedDictionaryOperations.CreateDefault<string, int>();
            OrderedDictionaryOperations.TryAdd(dictionary, "b", 2, true, out dictionary, out _);

            OrderedDictionaryOperations.TryAdd(dictionary, "b", 3, true, out dictionary, out var addedAgain);
            Assert.False(addedAgain);
            Assert.Equal(new[] { ("b", 2) }, dictionary.Select(e => (e.Key, e.Value)));

            // With apply false the result is still true for a new key, yet "c" must not appear in
            // the output.
            OrderedDictionaryOperations.TryAdd(dictionary, "c", 4, false, out dictionary, out var notApplied);
            Assert.True(notApplied);
            Assert.Equal(new[] { ("b", 2) }, dictionary.Select(e => (e.Key, e.Value)));
        }
    }
}
