// Stand-in for the operations of the host's libraries (core basics, collections, core library,
// the Gaussian spread) that the generated code calls: each a static _Operations_ class in the
// namespace the calls name, with outputs as out parameters.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using VL.Core;
using VL.Lib.Collections;

namespace _CoreLibBasics_.Primitive.Float32
{
    public static class _Operations_
    {
        public static void PI(out float result) => result = MathF.PI;
        public static void TwoPI(out float result) => result = MathF.PI * 2;
        public static void One(out float result) => result = 1f;
        public static void Sin(float input, out float result) => result = MathF.Sin(input);
        public static void Cos(float input, out float result) => result = MathF.Cos(input);
        public static void Sqrt(float input, out float result) => result = MathF.Sqrt(input);
        public static void OperatorMultiply(float input, float input2, out float result) => result = input * input2;
        public static void OperatorPlus(float input, float input2, out float result) => result = input + input2;
        public static void OperatorMinus(float input, float input2, out float result) => result = input - input2;
        public static void OperatorDivide(float input, float input2, out float result) => result = input / input2;
        public static void OperatorDivide_Integer(float input, float input2, out float result) => result = input / input2;
        public static void OperatorLess(float input, float input2, out bool result) => result = input < input2;
        public static void Round(float input, out int result) => result = (int)MathF.Round(input);

        /// <summary>Wraps the input into 0 up to the modulus, also for negative inputs.</summary>
        public static void ZMOD(float input, float modulus, out float result)
        {
            result = input % modulus;
            if (result < 0)
                result += modulus;
        }
    }
}

namespace _CoreLibBasics_.Primitive.Integer32
{
    public static class _Operations_
    {
        public static void Dec(int input, out int result) => result = input - 1;
        public static void OperatorEquals(int input, int input2, out bool result) => result = input == input2;
        public static void OperatorGreater(int input, int input2, out bool result) => result = input > input2;
        public static void OperatorMinus(int input, int input2, out int result) => result = input - input2;

        /// <summary>The remainder in 0 up to b - 1, also for a negative a; throws on a b of 0.</summary>
        public static void MOD(int a, int b, out int result) => result = ((a % b) + b) % b;
    }
}

namespace _CoreLibBasics_.Primitive.Boolean
{
    public static class _Operations_
    {
        public static void AND(bool input, bool input2, out bool result) => result = input && input2;
        public static void OR(bool input, bool input2, out bool result) => result = input || input2;
    }
}

namespace _CoreLibBasics_.Primitive.String
{
    public static class _Operations_
    {
        public static void Format<T>(string format, T input, int input2, int input3, int input4, out string result)
            => result = string.Format(format, input, input2, input3, input4);
    }
}

namespace _CoreLibBasics_.Primitive
{
    public interface IAdaptiveCreateDefault<T>
    {
        void CreateDefault(out T output);
    }

    public static class _Operations_
    {
        public static void CreateDefault_Generic<T>(out T output) => output = default;
    }
}

namespace _CoreLibBasics_.Control
{
    public static class _Operations_
    {
        public static void Switch_Boolean<T>(bool condition, T whenFalse, T whenTrue, out T output)
            => output = condition ? whenTrue : whenFalse;
    }
}

namespace _CoreLibBasics_.Math
{
    public interface IAdaptiveOne<T>
    {
        void One(out T output);
    }

    public interface IAdaptiveOperatorMinus<T>
    {
        void OperatorMinus(T input, T input2, out T output);
    }

    public interface IAdaptiveOperatorLess<T>
    {
        void OperatorLess(T input, T input2, out bool result);
    }
}

namespace _CoreLibBasics_.Math.Generic
{
    public static class _Operations_
    {
        /// <summary>One minus the input, through the adaptive implementations.</summary>
        public static void OneMinus<T, TAdaptive>(T input, out T output)
            where TAdaptive : struct, IAdaptiveOne<T>, IAdaptiveOperatorMinus<T>
        {
            var adaptive = default(TAdaptive);
            adaptive.One(out var one);
            adaptive.OperatorMinus(one, input, out output);
        }
    }
}

namespace _CoreLibBasics_._3D.Vector3
{
    using Vector3 = global::Stride.Core.Mathematics.Vector3;

    public static class _Operations_
    {
        public static Vector3 CreateDefault() => Vector3.Zero;
        public static void Length(Vector3 input, out float length) => length = input.Length();
        public static void OperatorDivide_Scale(Vector3 input, float scale, out Vector3 output) => output = input / scale;
        public static void OperatorMultiply_Scale(Vector3 input, float scale, out Vector3 output) => output = input * scale;
        public static void OperatorPlus(Vector3 input, Vector3 input2, out Vector3 output) => output = input + input2;
        public static void Vector_Join(float x, float y, float z, out Vector3 output) => output = new Vector3(x, y, z);
    }
}

namespace _VL_Collections_.Collections.Spread
{
    using global::VL.Lib.Collections;

    public static class _Operations_
    {
        public static Spread<T> CreateDefault<T>() => Spread<T>.Empty;

        public static void Count<T>(Spread<T> input, out int count) => count = input.Count;

        public static void CreateISpread(int start, int count, out Spread<int> output)
        {
            var builder = new SpreadBuilder<int>();
            for (int i = 0; i < count; i++)
                builder.Add(start + i);
            output = builder.ToSpread();
        }

        public static void AddRange<T>(Spread<T> input, IEnumerable<T> items, out Spread<T> output)
        {
            var builder = new SpreadBuilder<T>();
            foreach (var item in input.Concat(items))
                builder.Add(item);
            output = builder.ToSpread();
        }

        public static void GetSlice<T>(Spread<T> input, T defaultValue, int index, out T output)
            => Interfaces.IReadOnlyList._Operations_.GetSlice(input, defaultValue, index, out output);
    }
}

namespace _VL_Collections_.Collections.Interfaces.IReadOnlyList
{
    public static class _Operations_
    {
        /// <summary>The item at the index wrapped around the list, also a negative one; an empty list gives the default.</summary>
        public static void GetSlice<T>(global::System.Collections.Generic.IReadOnlyList<T> input, T defaultValue, int index, out T output)
        {
            if (input.Count == 0)
            {
                output = defaultValue;
                return;
            }
            _CoreLibBasics_.Primitive.Integer32._Operations_.MOD(index, input.Count, out var wrapped);
            output = input[wrapped];
        }
    }
}

namespace _VL_Collections_.Collections.Sequence
{
    public static class _Operations_
    {
        public static IEnumerable<T> CreateDefault<T>() => Enumerable.Empty<T>();

        public static void Count<T>(IEnumerable<T> input, out int count) => count = input.Count();
    }
}

namespace _VL_Collections_.Collections.Dictionary
{
    public static class _Operations_
    {
        public static ImmutableDictionary<TKey, TValue> CreateDefault<TKey, TValue>() => ImmutableDictionary<TKey, TValue>.Empty;
    }
}

namespace _VL_Collections_.Collections.Builder.SpreadBuilder
{
    using global::VL.Lib.Collections;

    public static class _Operations_
    {
        public static void Create<T>(NodeContext context, int capacity, out SpreadBuilder<T> builder) => builder = new SpreadBuilder<T>(capacity);

        public static SpreadBuilder<T> CreateDefault<T>() => new SpreadBuilder<T>();

        public static void Clear<T>(SpreadBuilder<T> input, out SpreadBuilder<T> output)
        {
            input.Clear();
            output = input;
        }

        public static void Add<T>(SpreadBuilder<T> input, T item, out SpreadBuilder<T> output)
        {
            input.Add(item);
            output = input;
        }

        public static void ToSpread<T>(SpreadBuilder<T> input, out SpreadBuilder<T> builder, out Spread<T> spread)
        {
            spread = input.ToSpread();
            builder = input;
        }
    }
}

namespace _VL_CoreLib_Experimental_.Control
{
    public static class _Operations_
    {
        /// <summary>Runs the function; when it throws, the default and false.</summary>
        public static void Try_Stateless<T>(Func<T> function, T defaultValue, out T value, out bool success, out Exception error)
        {
            try
            {
                value = function();
                success = true;
                error = null;
            }
            catch (Exception e)
            {
                value = defaultValue;
                success = false;
                error = e;
            }
        }
    }
}

namespace _VL_CoreLib_
{
    /// <summary>The core library's initializer.</summary>
    public sealed class LMFQrbYrtQvO4pn4vSywS3Initializer : AssemblyInitializer<LMFQrbYrtQvO4pn4vSywS3Initializer>
    {
    }
}

namespace _GaussianSpread_.Collections.Spread
{
    using global::Stride.Core.Mathematics;
    using global::VL.Lib.Collections;

    /// <summary>Points drawn from a normal distribution; the same seed gives the same points.</summary>
    public sealed class GaussianSpread__3d_D9i3c1yihkiNJFDcw7fhco
    {
        public static GaussianSpread__3d_D9i3c1yihkiNJFDcw7fhco Create(NodeContext context) => new GaussianSpread__3d_D9i3c1yihkiNJFDcw7fhco();

        public GaussianSpread__3d_D9i3c1yihkiNJFDcw7fhco Update(Vector3 center, Vector3 width, int seed, int count, out Spread<Vector3> output)
        {
            var random = new Random(seed);
            // Box–Muller: two uniform numbers in (0, 1] give one normally distributed number.
            float Normal() => MathF.Sqrt(-2f * MathF.Log(1f - random.NextSingle())) * MathF.Cos(2f * MathF.PI * random.NextSingle());
            var builder = new SpreadBuilder<Vector3>(Math.Max(count, 0));
            for (int i = 0; i < count; i++)
                builder.Add(center + width * new Vector3(Normal(), Normal(), Normal()));
            output = builder.ToSpread();
            return this;
        }
    }
}
