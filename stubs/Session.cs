// Stand-in for the editor's session (there is no editor here): the current solution keeps the
// pin groups that nodes commit, for the host to read.
using System.Collections.Generic;
using VL.Core;

namespace VL.Model
{
    public enum SolutionUpdateKind
    {
        Default,
    }
}

namespace VL.Lang.PublicAPI
{
    public sealed class Solution
    {
        /// <summary>The committed pin names, per node and pin group.</summary>
        public Dictionary<(UniqueId Node, string Group), List<string>> PinGroups { get; } = new();
    }

    public sealed class PinGroupBuilder(Solution solution, UniqueId node, string group)
    {
        internal readonly Solution Solution = solution;
        internal readonly UniqueId Node = node;
        internal readonly string Group = group;
        internal readonly List<string> Names = new();

        public void Add(string name, string type) => Names.Add(name);
    }

    public static class SessionNodes
    {
        public static Solution CurrentSolution { get; } = new Solution();
    }
}

namespace _PublicAPI_.VL.ISolution
{
    using global::VL.Lang.PublicAPI;

    public static class _Operations_
    {
        public static void ModifyPinGroup(Solution solution, UniqueId nodeId, string group, bool isInput, out PinGroupBuilder builder)
            => builder = new PinGroupBuilder(solution, nodeId, group);

        /// <summary>
        /// Confirm applies nothing in this stub and hands the solution back; in VL it pushes the
        /// modified solution to the editor's session.
        /// </summary>
        public static void Confirm(Solution solution, global::VL.Model.SolutionUpdateKind kind, out Solution output) => output = solution;
    }
}

namespace _PublicAPI_.VL.PinGroupBuilder
{
    using global::VL.Lang.PublicAPI;

    public static class _Operations_
    {
        public static void Commit(global::VL.Lang.PublicAPI.PinGroupBuilder builder, out Solution solution, out List<string> pinGroup)
        {
            builder.Solution.PinGroups[(builder.Node, builder.Group)] = pinGroup = builder.Names;
            solution = builder.Solution;
        }
    }
}
