/*
 * Exercises spread nodes through their generated node types: each test creates a node with a fresh
 * context from the Host helpers, calls Update with inputs and checks the out result. Several tests
 * call Update twice with equal inputs to show that the node hands back the same output instance,
 * and once with other inputs to show a new one. The UnZip tests also read the pin group the node
 * records in the current session solution.
 */
using System.Collections.Generic;
using System.Linq;
using _VL_Addons_Collections_;
using _VL_Addons_Collections_.Collections.Sequence;
using _VL_Addons_Collections_.Collections.Spread;
using VL.Lang.PublicAPI;
using VL.Lib.Collections;
using Xunit;
using static Collections.Tests.Host;

namespace Collections.Tests
{
    public class SpreadNodesTests
    {
        [Fact]
        public void Steps_AddsTheStepSizeFromTheStart()
        {
            var steps = Steps_CoWhFzeVRmyPWiTwYhkEg1.Create(NewContext());

            // Start 1 and step 0.5 over a count of 4 give 1, 1+0.5, 1+2*0.5 and 1+3*0.5.
            steps.Update(1f, 0.5f, 4, out var output);

            Assert.Equal(new[] { 1f, 1.5f, 2f, 2.5f }, output.ToArray());
        }

        [Fact]
        public void Steps_ReusesItsOutputForTheSameInputs()
        {
            var steps = Steps_CoWhFzeVRmyPWiTwYhkEg1.Create(NewContext());

            steps.Update(1f, 0.5f, 4, out var first);
            steps.Update(1f, 0.5f, 4, out var again);
            steps.Update(0f, 1f, 2, out var other);

            // Equal inputs yield the very same spread instance, not only equal contents.
            Assert.Same(first, again);
            Assert.NotSame(first, other);
            Assert.Equal(new[] { 0f, 1f }, other.ToArray());
        }

        /// <summary>
        /// Shifts the fixed spread 0, 1, 2, 3, 4 by a phase given as a fraction of its length.
        /// </summary>
        static Spread<float> Shift(float phase)
        {
            Shift_EEPR7T4DJYHQD9A9G9PDPl<Spread<float>, float>.Create(NewContext())
                .Update<__AdaptiveImplementations__CCFyjGPWumXQRaLgGRwCdV>(SpreadOf(0f, 1f, 2f, 3f, 4f), phase, out var output);
            return output;
        }

        [Fact]
        public void Shift_MovesTheItemsByThePhase()
        {
            // A phase of 0.4 on five items is 2 positions, so the last two items, 3 and 4, move to
            // the front.
            Assert.Equal(new[] { 3f, 4f, 0f, 1f, 2f }, Shift(0.4f).ToArray());
        }

        [Fact]
        public void Shift_WrapsThePhase()
        {
            // -0.6 and 1.4 each differ from 0.4 by a whole turn, so they give the same order.
            Assert.Equal(Shift(0.4f).ToArray(), Shift(-0.6f).ToArray());
            Assert.Equal(Shift(0.4f).ToArray(), Shift(1.4f).ToArray());
        }

        /// <summary>
        /// Three sequences of unequal length, 3, 2 and 4 items, for the zip test.
        /// </summary>
        static readonly Spread<IEnumerable<int>> Sequences = SpreadOf<IEnumerable<int>>(SpreadOf(1, 2, 3), SpreadOf(10, 20), SpreadOf(100, 200, 300, 400));

        [Fact]
        public void ZipSpread_InterleavesAndKeepsEveryItem()
        {
            Zip_Ijf8rjOWmhePFFA8RVRmBl<int>.Create(NewContext()).Update(Sequences, out var output);

            // Round three has no second-sequence item left and round four has only 400, so
            // exhausted sequences are skipped rather than ending the zip.
            Assert.Equal(new[] { 1, 10, 100, 2, 20, 200, 3, 300, 400 }, output);
        }

        [Fact]
        public void ZipSequence_InterleavesAndReusesItsOutputForTheSameInput()
        {
            var zip = new Zip<int>();
            var input = SpreadOf<IEnumerable<int>>(SpreadOf(1, 2), SpreadOf(10, 20));

            zip.Update(input, out var first);
            zip.Update(input, out var again);
            zip.Update(SpreadOf<IEnumerable<int>>(SpreadOf(5)), out var other);

            Assert.Equal(new[] { 1, 10, 2, 20 }, first);
            Assert.Same(first, again);
            Assert.Equal(new[] { 5 }, other);
        }

        [Fact]
        public void UnZip_DealsTheItemsRoundRobinAndCommitsOnePinAnOutput()
        {
            var unZip = UnZip_AaKrDGBYRAyLWfvuS054OE<int>.Create(NewContext());

            unZip.Update(3, SpreadOf(1, 2, 3, 4, 5, 6, 7), out var outputs);

            // With 3 outputs, item i goes to output i mod 3, so 1, 4 and 7 go to the first.
            Assert.Equal(new[] { 1, 4, 7 }, outputs["Output"]);
            Assert.Equal(new[] { 2, 5 }, outputs["Output 2"]);
            Assert.Equal(new[] { 3, 6 }, outputs["Output 3"]);
            // The output names are stored under the node id and the group name in the session
            // solution.
            Assert.Equal(new[] { "Output", "Output 2", "Output 3" }, SessionNodes.CurrentSolution.PinGroups[(unZip.NodeId, "MyOutputGroup")]);
        }

        [Fact]
        public void UnZip_EmptiesOutputsPastAShorterInputAndDropsItemsWithoutOutputs()
        {
            var unZip = UnZip_AaKrDGBYRAyLWfvuS054OE<int>.Create(NewContext());
            unZip.Update(3, SpreadOf(1, 2, 3, 4, 5, 6, 7), out _);

            // After seven items, a one-item input leaves the second and third outputs empty rather
            // than keeping old items.
            unZip.Update(3, SpreadOf(9), out var outputs);

            Assert.Equal(new[] { 9 }, outputs["Output"]);
            Assert.Empty(outputs["Output 2"]);
            Assert.Empty(outputs["Output 3"]);

            // A count of 0 yields no outputs at all, so the two items are not kept anywhere.
            UnZip_AaKrDGBYRAyLWfvuS054OE<int>.Create(NewContext()).Update(0, SpreadOf(1, 2), out var none);
            Assert.Empty(none);
        }
    }
}
