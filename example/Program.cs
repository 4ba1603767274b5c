// The start: does the host's part, through the stand-in in stubs/. It runs the add-on's
// initializer, creates the application entry, then creates each node once in its own context,
// updates it with plain inputs and prints its outputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _VL_Addons_Collections_;
using _VL_Addons_Collections_.Collections.Spread;
using _VL_Addons_Collections_.Collections.Spread.Spherical;
using Stride.Core.Mathematics;
using VL.Core;
using VL.Lang.PublicAPI;
using VL.Lib.Collections;
using OrderedDictionaryOperations = _VL_Addons_Collections_.Collections.OrderedDictionary._Operations_;

// The initializer is one shared Default instance; CollectDependencies fills the collector before
// Configure runs against the current host.
var initializer = AssemblyInitializer<CCFyjGPWumXQRaLgGRwCdVInitializer>.Default;
var collector = new DependencyCollector();
initializer.CollectDependencies(collector);
initializer.Configure(AppHost.Current);
// The tests expect the core library's initializer as the only dependency and one path pair with an
// empty package.
Print("Dependencies", collector.Dependencies.Select(d => d.GetType().Name));
Print("Paths", collector.Paths);

var application = _VL_Addons_Collections_.__auto.VL_Addons_CollectionsApplication_V68u5aMr4IPOkXnerfYhy4.Create(NodeContext.CurrentRoot);
application.Update();
Console.WriteLine("Application entry created and updated");

var sequences = SpreadOf<IEnumerable<int>>(SpreadOf(1, 2, 3), SpreadOf(10, 20), SpreadOf(100, 200, 300, 400));
new _VL_Addons_Collections_.Collections.Sequence.Zip<int>().Update(sequences, out var zipped);
Print("Zip (sequence)", zipped);
Zip_Ijf8rjOWmhePFFA8RVRmBl<int>.Create(Context("Zip")).Update(sequences, out var zippedSpread);
Print("Zip (spread)", zippedSpread);

var unZip = UnZip_AaKrDGBYRAyLWfvuS054OE<int>.Create(Context("UnZip"));
unZip.Update(3, SpreadOf(1, 2, 3, 4, 5, 6, 7), out var unzipped);
// Update must run first, because it commits the pin group; the dictionary indexer throws
// KeyNotFoundException when no group was stored for this node and group name. Each committed pin
// name then indexes the UnZip output.
var pins = SessionNodes.CurrentSolution.PinGroups[(unZip.NodeId, "MyOutputGroup")];
Print("UnZip pins", pins);
foreach (var pin in pins)
    Print($"UnZip {pin}", unzipped[pin]);

Steps_CoWhFzeVRmyPWiTwYhkEg1.Create(Context("Steps")).Update(1f, 0.5f, 4, out var steps);
Print("Steps", steps);

Shift_EEPR7T4DJYHQD9A9G9PDPl<Spread<float>, float>.Create(Context("Shift"))
    .Update<__AdaptiveImplementations__CCFyjGPWumXQRaLgGRwCdV>(SpreadOf(0f, 1f, 2f, 3f, 4f), 0.4f, out var shifted);
Print("Shift", shifted);

Fibonacci_DaQ37Ba48BXNBlAqRcdGH0.Create(Context("Fibonacci")).Update(1f, Vector3.Zero, 5, out var fibonacci);
Print("Fibonacci (patch)", fibonacci);
// Heights from 0 to 1 and an angle range of 1 starting at 0 are the full range, so the tests
// expect the same five points as the patch above.
VL.Addons.Collections.Spread.Spherical.Fibonacci.Create(Context("Fibonacci C#")).Update(1f, Vector3.Zero, 0f, 1f, 0f, 1f, 5, out var fibonacciCode);
Print("Fibonacci (C#)", fibonacciCode);
Gaussian_Kuyki5MMU6nOIsqpingMka.Create(Context("Gaussian")).Update(1f, Vector3.Zero, 7, 4, out var gaussian);
Print("Gaussian", gaussian);
// The tests expect 6 points here, from the north pole down to the south pole, and 12 (4 times 3)
// when the last flag is false.
LatLong_ECIRAH6LNNIQGECDP7szsO.Create(Context("LatLong")).Update(1f, Vector3.Zero, 4, 3, 1f, 1f, true, out var latLong);
Print("LatLong", latLong);

var dictionary = OrderedDictionaryOperations.CreateDefault<string, int>();
// Each call replaces dictionary with its output. The third call adds "b" again, gives false and
// keeps 2, so the output reads True, True, False, with b listed before a.
OrderedDictionaryOperations.TryAdd(dictionary, "b", 2, true, out dictionary, out var addedB);
OrderedDictionaryOperations.TryAdd(dictionary, "a", 1, true, out dictionary, out var addedA);
OrderedDictionaryOperations.TryAdd(dictionary, "b", 3, true, out dictionary, out var addedAgain);
Console.WriteLine($"TryAdd b: {addedB}, a: {addedA}, b again: {addedAgain}");
Print("OrderedDictionary", dictionary);

// The record's with makes a copy, so each node gets a path one id below the root, while
// CurrentRoot keeps its empty path.
static NodeContext Context(string node) => NodeContext.CurrentRoot.CreateSubContext("Example", node);

static Spread<T> SpreadOf<T>(params T[] items)
{
    var builder = new SpreadBuilder<T>();
    foreach (var item in items)
        builder.Add(item);
    return builder.ToSpread();
}

// Cast<object> lets any non-generic sequence be joined with "; ", including spreads of value
// types.
static void Print(string name, IEnumerable items) => Console.WriteLine($"{name}: {string.Join("; ", items.Cast<object>())}");
