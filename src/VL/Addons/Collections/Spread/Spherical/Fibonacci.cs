/*
 * Generates a spread of points on a sphere with a golden-angle spiral. Each Update call lays out
 * Count points, spaces their heights evenly between Min and Max, and turns each point by a fixed
 * angle increment. It then scales the points by Radius and shifts them by Center. The angle
 * increment sits in a nested cache, and a per-index iteration state is kept through a lifetime
 * manager; both travel in a CacheState inside the node's Cache field. Every mutating path uses one
 * rule: a mutable context overwrites fields and returns the same object, while an immutable
 * context returns the same object if nothing changed and a copy otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Stride.Core.Mathematics;
using VL.AppServices;
using VL.AppServices.CompilerServices;
using VL.AppServices.CompilerServices.Intrinsics;
using VL.Core;
using VL.Core.CompilerServices;
using VL.Lib.Collections;
using CacheOfInputs = System.ValueTuple<int, float, float, float, float, float, Stride.Core.Mathematics.Vector3>;
using CacheOfOutputs = System.ValueTuple<VL.Lib.Collections.Spread<Stride.Core.Mathematics.Vector3>>;

namespace VL.Addons.Collections.Spread.Spherical
{
    [Serializable]
    [Name("Fibonacci")]
    public sealed class Fibonacci : PatchedObject<Fibonacci>, IDisposable
    {
        private const string DocumentId = "CCFyjGPWumXQRaLgGRwCdV";
        private const string DefinitionId = "AUKxikTIDwoL1z63tOWisH";
        /// <summary>
        /// One full turn. Update uses it to convert the angle inputs from turns to radians and to
        /// wrap theta into a single turn.
        /// </summary>
        private const float TwoPi = (float)(Math.PI * 2);

        /// <summary>
        /// Set only while CreateDefault is building an instance on this thread, so a nested
        /// CreateDefault call on the same thread is reported as recursive instead of recursing
        /// again.
        /// </summary>
        [ThreadStatic]
        private static Fibonacci instanceBeingConstructed;

        public static string Notes =
            "// golden angle in radians\r\n" +
            "static float Phi = Mathf.PI * ( 3f - Mathf.Sqrt( 5f ) );\r\n" +
            "static float Pi2 = Mathf.PI * 2;\r\n" +
            "\r\n" +
            "public static Vector3 Point( float radius , int index , int total , float min = 0f, float max = 1f , float angleStartDeg = 0f, float angleRangeDeg = 360 )\r\n" +
            "{\r\n" +
            "    // y goes from min (-) to max (+)\r\n" +
            "    var y = ( ( index / ( total - 1f ) ) * ( max - min ) + min ) * 2f - 1f; // this seems to be wrong [jdoe]\r\n" +
            "\r\n" +
            "    // golden angle increment\r\n" +
            "    var theta = Phi * index ; \r\n" +
            "        \r\n" +
            "    if( angleStartDeg != 0 || angleRangeDeg != 360 )\r\n" +
            "    {\r\n" +
            "        theta = ( theta % ( Pi2 ) ) ;\r\n" +
            "        theta = theta < 0 ? theta + Pi2 : theta ;\r\n" +
            "            \r\n" +
            "        var a1 = angleStartDeg * Mathf.Deg2Rad;\r\n" +
            "        var a2 = angleRangeDeg * Mathf.Deg2Rad;\r\n" +
            "            \r\n" +
            "        theta = theta * a2 / Pi2 + a1;\r\n" +
            "    }\r\n" +
            "\r\n" +
            "    // https://stackoverflow.com/a/26127012\r\n" +
            "    \r\n" +
            "    // radius at y\r\n" +
            "    var rY = Mathf.Sqrt( 1 - y * y ); \r\n" +
            "    \r\n" +
            "    var x = Mathf.Cos( theta ) * rY;\r\n" +
            "    var z = Mathf.Sin( theta ) * rY;\r\n" +
            "\r\n" +
            "    return  new Vector3( x, y, z ) * radius;\r\n" +
            "}";

        public static string FirstSource = "https://gist.github.com/example-user/0123456789abcdef0123456789abcdef";

        public static string SecondSource = "https://stackoverflow.com/a/66257432";

        /// <summary>
        /// Angle Range value that means a full turn. Any other value, or a nonzero Angle Start,
        /// switches Update into limited-angle mode.
        /// </summary>
        public static float FullRange = 1f;
        public static float Five = 5f; // Sqrt
        public static float One = 1f; // -
        public static float Two = 2f;

        /// <summary>
        /// Reused by every Update call: it is cleared first, filled with Count points, then turned
        /// into the output spread.
        /// </summary>
        public SpreadBuilder<Vector3> Builder;

        /// <summary>
        /// Null until the first Update, which creates a manager whose initial output is an empty
        /// spread.
        /// </summary>
        public CacheManager<CacheOfInputs, CacheOfOutputs> Cache;

        [CreateNew]
        [ShowCategory(true)]
        public static Fibonacci Create(NodeContext Node_Context)
        {
            Node_Context = Node_Context.WithDefinitionId(DocumentId, DefinitionId);
            var node = new Fibonacci(Node_Context, PatchedObject.NewIdentity());
            return node.__Create__(Node_Context);
        }

        [CreateDefault]
        [ShowCategory(true)]
        public static Fibonacci CreateDefault()
        {
            if (instanceBeingConstructed != null)
                return CompilationHelper.ReportRecursive<Fibonacci>(instanceBeingConstructed);
            try
            {
                instanceBeingConstructed = new Fibonacci(NodeContext.CurrentRoot.WithDefinitionId(DocumentId, DefinitionId), PatchedObject.NewIdentity());
                return instanceBeingConstructed.__CreateDefault__();
            }
            finally
            {
                // Cleared in finally so that a failed construction does not leave later calls on
                // this thread reporting recursion.
                instanceBeingConstructed = null;
            }
        }

        [ShowCategory(true)]
        public Fibonacci Update(
            [SerializedDefaultValue("0.5", false)] float Radius_In,
            Vector3 Center_In,
            float Min_In,
            [SerializedDefaultValue("1", false)] float Max_In,
            float Angle_Start_In,
            [SerializedDefaultValue("1", false)] float Angle_Range_In,
            [SerializedDefaultValue("64", false)] int Count_In,
            out Spread<Vector3> Output_Out)
        {
            var context = __GetContext__();
            var builder = Builder;
            var isImmutable = context.IsImmutable;

            var cache = Cache ?? new CacheManager<CacheOfInputs, CacheOfOutputs>(ValueTuple.Create(Spread<Vector3>.Empty));
            var inputs = new CacheOfInputs(Count_In, Min_In, Max_In, Angle_Start_In, Angle_Range_In, Radius_In, Center_In);

            // Restore yields null on the first run, so a fresh CacheState starts with no phi cache
            // and no loop manager.
            var state = CompilationHelper.Restore<CacheState>(cache.State, context) ?? new CacheState();

            builder.Clear();

            // golden angle in radians
            var phiCache = state.PhiCache ?? new CacheManager<ValueTuple<float>, ValueTuple<float>>(ValueTuple.Create(0f));
            var phiInputs = ValueTuple.Create(Five);
            var phiOutputs = phiCache.Outputs;
            // The only input is Five, so phi is computed on the first run or when that static
            // changes. Otherwise the stored Outputs value is reused, and Update is still called
            // with the same inputs.
            if (phiCache.InputsChanged(phiInputs))
            {
                var golden = (float)Math.PI * ((float)Math.Sqrt(Five) - One);
                phiOutputs = ValueTuple.Create(golden);
                phiCache = phiCache.Update(phiInputs, isImmutable, false, null, phiOutputs);
            }
            else
            {
                phiCache.Update(phiInputs, isImmutable, false);
            }
            var phi = phiOutputs.Item1;

            // Angle inputs are in turns. With Start 0.25 and Range 0.5, a1 is pi/2 and a2 is pi,
            // so the angles are squeezed into a half turn that begins a quarter turn in.
            var range = Max_In - Min_In;
            var limitAngle = Angle_Start_In != 0f || Angle_Range_In != FullRange;
            var a2 = Angle_Range_In * TwoPi;
            var a1 = Angle_Start_In * TwoPi;
            // Stored as float so that index / lastIndex is a float division and not an integer
            // one. With Count 1 it is 1, not 0, so the single point sits at Min instead of 0/0.
            float lastIndex = Math.Max(Count_In - 1, 1);

            // Keeps one IterationState per index across calls. When MoveNext reports none for the
            // current index, a new state is added.
            var loop = state.Loop ?? new ImmutableLifetimeManager(null);
            var iterator = loop.GetIterator(context);
            try
            {
                // A Count of zero or less skips the loop and yields an empty spread.
                for (int index = 0; index < Count_In; index++)
                {
                    if (!iterator.MoveNext<IterationState>(out var iterationState))
                        iterator.Add(iterationState = new IterationState());

                    // golden angle increment
                    var theta = index * phi;

                    // With Min 0, Max 1 and Count 64, index 0 gives y = 1 and index 63 gives y = 1
                    // - 2 = -1, so the points run from top to bottom of the unit sphere. Min or
                    // Max outside 0..1 push |y| above 1, and the square root below then yields NaN
                    // for x and z.
                    var y = 1f - ((index / lastIndex) * range + Min_In) * Two;

                    var angle = theta;
                    if (limitAngle)
                    {
                        // C# % keeps the sign of theta, so a negative remainder is raised by a
                        // full turn to land in 0..2pi. The wrapped value is then rescaled into
                        // a1..a1+a2.
                        var wrapped = theta % TwoPi;
                        if (wrapped < 0f)
                            wrapped += TwoPi;
                        angle = wrapped * a2 / TwoPi + a1;
                    }

                    // radius at y
                    var radiusAtY = (float)Math.Sqrt(1f - y * y);

                    var x = radiusAtY * (float)Math.Cos(angle);
                    var z = radiusAtY * (float)Math.Sin(angle);

                    // Unit-sphere point scaled by Radius, then offset by Center.
                    builder.Add(new Vector3(x, y, z) * Radius_In + Center_In);

                    // Records this index's values. In an immutable context, With returns a copy
                    // only when a value changed.
                    iterationState = iterationState.With(isImmutable, theta, y, radiusAtY);
                    iterator.Update(iterationState);
                }
            }
            finally
            {
                // Commit runs in finally so the loop state is closed out even if an iteration
                // throws. Its result replaces loop so it can be stored in state.
                loop = iterator.Commit();
            }

            var outputs = ValueTuple.Create(builder.ToSpread());
            // phi, a2 and a1 are stored with the nested phi cache and the loop manager, so the
            // next call can restore them from cache.State.
            state = state.With(isImmutable, phiCache, phi, a2, a1, loop);
            cache = cache.Update(inputs, isImmutable, false, state, outputs);

            Output_Out = outputs.Item1;

            // In a mutable context, Cache is overwritten in place. In an immutable context, this
            // is returned when the cache equals the current one, otherwise a copy carrying the new
            // cache.
            if (!isImmutable)
            {
                Cache = cache;
                return this;
            }
            if (EqualityComparer<CacheManager<CacheOfInputs, CacheOfOutputs>>.Default.Equals(cache, Cache))
                return this;
            var copy = new Fibonacci(this);
            copy.Cache = cache;
            return copy;
        }

        public Fibonacci __Create__(NodeContext Node_Context)
        {
            // Throws InsufficientExecutionStackException instead of overflowing the stack when
            // node construction nests too deeply.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            Builder = new SpreadBuilder<Vector3>(0);
            Cache = null;
            return this;
        }

        public Fibonacci __CreateDefault__()
        {
            Builder = new SpreadBuilder<Vector3>();
            Cache = null;
            return this;
        }

        public void Dispose()
        {
            // Only Cache is passed for disposal; Builder is left alone.
            CompilationHelper.ShieldedDisposeForManagedFields(Cache);
        }

        void IDisposable.Dispose()
        {
            // Makes this node's app host current for the span of the using block when no host is
            // current yet, then runs Dispose.
            using (AppHost.Frame frame = __GetAppHost__().MakeCurrentIfNone())
            {
                Dispose();
            }
        }

        public Fibonacci()
        {
        }

        public Fibonacci(NodeContext context, uint identity) : base(context, identity)
        {
        }

        /// <summary>
        /// Copies both field references. The immutable paths use this constructor to produce a
        /// changed copy.
        /// </summary>
        public Fibonacci(Fibonacci other) : base(other)
        {
            Builder = other.Builder;
            Cache = other.Cache;
        }

        /// <summary>
        /// Each field takes the value for its key from the dictionary when present, otherwise the
        /// existing value. The pair then goes through WithFields' copy-or-mutate rule.
        /// </summary>
        protected override IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            return WithFields(
                CompilationHelper.GetValueOrExisting<SpreadBuilder<Vector3>>(values, "Builder", ref Builder),
                CompilationHelper.GetValueOrExisting<CacheManager<CacheOfInputs, CacheOfOutputs>>(values, "Cache", ref Cache));
        }

        internal Fibonacci WithFields(SpreadBuilder<Vector3> builder, CacheManager<CacheOfInputs, CacheOfOutputs> cache)
        {
            if (!__GetContext__().IsImmutable)
            {
                Builder = builder;
                Cache = cache;
                return this;
            }
            // The same instance is returned only when both fields are equal; a change to either
            // one produces a copy.
            if (EqualityComparer<SpreadBuilder<Vector3>>.Default.Equals(builder, Builder)
                && EqualityComparer<CacheManager<CacheOfInputs, CacheOfOutputs>>.Default.Equals(cache, Cache))
                return this;
            var copy = new Fibonacci(this);
            copy.Builder = builder;
            copy.Cache = cache;
            return copy;
        }

        protected override object __ReadProperty__(string key)
        {
            if (key == "Builder")
                return Builder;
            if (key == "Cache")
                return Cache;
            // Unknown keys give null rather than throwing.
            return null;
        }

        /// <summary>
        /// Per-node state kept inside the main cache between Update calls: the phi cache, the last
        /// phi and angle values, and the loop manager.
        /// </summary>
        [Serializable]
        private sealed class CacheState : IDisposable
        {
            public CacheManager<ValueTuple<float>, ValueTuple<float>> PhiCache;
            public float Phi;
            public float A2;
            public float A1;
            public ImmutableLifetimeManager Loop;

            public CacheState()
            {
            }

            public CacheState(CacheState other)
            {
                PhiCache = other.PhiCache;
                Phi = other.Phi;
                A2 = other.A2;
                A1 = other.A1;
                Loop = other.Loop;
            }

            public CacheState With(bool isImmutable, CacheManager<ValueTuple<float>, ValueTuple<float>> phiCache, float phi, float a2, float a1, ImmutableLifetimeManager loop)
            {
                var target = this;
                if (isImmutable)
                {
                    if (EqualityComparer<CacheManager<ValueTuple<float>, ValueTuple<float>>>.Default.Equals(phiCache, PhiCache)
                        && phi == Phi && a2 == A2 && a1 == A1
                        && EqualityComparer<ImmutableLifetimeManager>.Default.Equals(loop, Loop))
                        return this;
                    // Immutable and changed: the values are written into a copy so that the
                    // earlier state stays as it was.
                    target = new CacheState(this);
                }
                target.PhiCache = phiCache;
                target.Phi = phi;
                target.A2 = a2;
                target.A1 = a1;
                target.Loop = loop;
                return target;
            }

            void IDisposable.Dispose()
            {
                // Loop is disposed before PhiCache.
                CompilationHelper.ShieldedDisposeForManagedFields(Loop);
                CompilationHelper.ShieldedDisposeForManagedFields(PhiCache);
            }
        }

        /// <summary>
        /// Values computed for one index during the last Update call: theta, y and the circle
        /// radius at y.
        /// </summary>
        [Serializable]
        private sealed class IterationState : IDisposable
        {
            public float Theta;
            public float Y;
            public float Radius;

            public IterationState()
            {
            }

            public IterationState(IterationState other)
            {
                Theta = other.Theta;
                Y = other.Y;
                Radius = other.Radius;
            }

            public IterationState With(bool isImmutable, float theta, float y, float radius)
            {
                var target = this;
                if (isImmutable)
                {
                    if (theta == Theta && y == Y && radius == Radius)
                        return this;
                    target = new IterationState(this);
                }
                target.Theta = theta;
                target.Y = y;
                target.Radius = radius;
                return target;
            }

            /// <summary>
            /// Holds only floats, so there is nothing to release.
            /// </summary>
            void IDisposable.Dispose()
            {
            }
        }
    }
}
