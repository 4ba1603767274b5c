/*
 * Registers this assembly's dependencies with the VL runtime and supplies float operations and a
 * default ordered-dictionary factory for adaptive generic nodes. The initializer adds the
 * core-library initializer and a path before handing on to the base collection. The struct
 * forwards each float operation to a primitive operation and copies the result into its out
 * parameter. The static lookup class follows the same pattern to produce an ordered dictionary.
 */
using System;
using System.Collections.Generic;
using VL.Core;
using VL.Core.CompilerServices;
using VL.Core.Reactive;
using VL.Lib.Reactive;
using System.Reactive.Linq;
using Stride.Core.Mathematics;

namespace _VL_Addons_Collections_
{
	public sealed class CCFyjGPWumXQRaLgGRwCdVInitializer : PatchedAssemblyInitializer<CCFyjGPWumXQRaLgGRwCdVInitializer>
	{
		public sealed override void CollectDependencies(DependencyCollector collector)
		{
			// Adds the core-library initializer as a dependency; the base CollectDependencies runs
			// only after this and the path registration.
			collector.AddDependency(AssemblyInitializer<_VL_CoreLib_.LMFQrbYrtQvO4pn4vSywS3Initializer>.Default);
			collector.AddPath("", "VL.Addons.Collections");
			base.CollectDependencies(collector);
		}
		
		/// <summary>
		/// Adds no configuration of its own; only the base behaviour runs.
		/// </summary>
		public sealed override void Configure(AppHost appHost)
		{
			base.Configure(appHost);
		}
	}
}

#region Implemented Interfaces
namespace _VL_Addons_Collections_
{
	/// <summary>
	/// Each method copies a primitive operation's result from a local into its out parameter.
	/// </summary>
	public struct __AdaptiveImplementations__CCFyjGPWumXQRaLgGRwCdV: _CoreLibBasics_.Math.IAdaptiveOne<float>, _CoreLibBasics_.Math.IAdaptiveOperatorMinus<float>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<float>, _CoreLibBasics_.Math.IAdaptiveOperatorLess<float>
	{
		public void One(out float One_Out)
		{
			float o;
			_CoreLibBasics_.Primitive.Float32._Operations_.One(out o);
			One_Out = o;
		}
		
		public void OperatorMinus(float Input_In, float Input_2_In, out float Output_Out)
		{
			float o;
			_CoreLibBasics_.Primitive.Float32._Operations_.OperatorMinus(Input_In, Input_2_In, out o);
			Output_Out = o;
		}
		
		public void CreateDefault(out float Output_Out)
		{
			float o;
			_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<float>(out o);
			Output_Out = o;
		}
		
		public void OperatorLess(float Input_In, float Input_2_In, out bool Result_Out)
		{
			bool o;
			_CoreLibBasics_.Primitive.Float32._Operations_.OperatorLess(Input_In, Input_2_In, out o);
			Result_Out = o;
		}
		
	}
	
	public static class __AdaptiveNodeLookup__CCFyjGPWumXQRaLgGRwCdV
	{
		/// <summary>
		/// The dictionary comes from the collection's CreateDefault operation rather than a
		/// constructor call.
		/// </summary>
		public static void CreateDefault<TKey, TValue>(out global::Collections.Generic.OrderedDictionary<TKey, TValue> Output_Out)
		{
			global::Collections.Generic.OrderedDictionary<TKey, TValue> o = _VL_Addons_Collections_.Collections.OrderedDictionary._Operations_.CreateDefault<TKey, TValue>();
			Output_Out = o;
		}
		
	}
	
}
#endregion Implemented Interfaces
