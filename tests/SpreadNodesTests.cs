using System.Linq;
using _VL_Addons_Collections_.Collections.Spread;
using VL.Core;
using Xunit;

namespace Collections.Tests
{
    public class SpreadNodesTests
    {
        static NodeContext NewContext() => NodeContext.CurrentRoot.CreateSubContext("Tests", System.Guid.NewGuid().ToString());

        [Fact]
        public void Steps_AddsTheStepSizeFromTheStart()
        {
            var steps = Steps_CoWhFzeVRmyPWiTwYhkEg1.Create(NewContext());

            steps.Update(1f, 0.5f, 4, out var output);

            Assert.Equal(new[] { 1f, 1.5f, 2f, 2.5f }, output.ToArray());
        }
    }
}
