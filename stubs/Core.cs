// Stand-in for the host runtime's core (VL.Core): node contexts, patched objects, the app host,
// assembly initializers, and the attributes and helpers that the generated code calls.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using VL.Lib.Collections;

namespace VL.Core
{
    /// <summary>Identifies an element of a document.</summary>
    public readonly record struct UniqueId(string DocumentId, string PersistentId);

    /// <summary>The path of ids from the root down to a node; the node's own id is on top.</summary>
    public readonly record struct NodePath(ImmutableStack<UniqueId> Stack);

    /// <summary>Where a node lives: its path in the running app.</summary>
    public sealed record NodeContext(NodePath Path, bool IsImmutable = false)
    {
        /// <summary>The running app's root: an empty path, mutable.</summary>
        public static NodeContext CurrentRoot { get; set; } = new NodeContext(new NodePath(ImmutableStack<UniqueId>.Empty));

        // The stand-in keeps no definition ids: the path stays as it is.
        public NodeContext WithDefinitionId(string documentId, string definitionId) => this;

        public NodeContext CreateSubContext(string documentId, string persistentId)
            => this with { Path = new NodePath(Path.Stack.Push(new UniqueId(documentId, persistentId))) };
    }

    public interface IVLObject
    {
    }

    public enum SymbolSmell
    {
        Pinned,
        Constructor,
    }

    public abstract class PatchedObject : IVLObject
    {
        static uint lastIdentity;
        readonly NodeContext context;
        readonly AppHost appHost;

        public uint Identity { get; }

        protected PatchedObject() : this(NodeContext.CurrentRoot, NewIdentity())
        {
        }

        protected PatchedObject(NodeContext context, uint identity)
        {
            this.context = context;
            Identity = identity;
            appHost = AppHost.Current;
        }

        protected PatchedObject(PatchedObject other)
        {
            context = other.context;
            Identity = other.Identity;
            appHost = other.appHost;
        }

        public static uint NewIdentity() => Interlocked.Increment(ref lastIdentity);

        public NodeContext __GetContext__() => context;

        public AppHost __GetAppHost__() => appHost;

        protected abstract IVLObject __With__(IReadOnlyDictionary<string, object> values);

        protected abstract object __ReadProperty__(string key);
    }

    public abstract class PatchedObject<T> : PatchedObject where T : PatchedObject<T>
    {
        protected PatchedObject()
        {
        }

        protected PatchedObject(NodeContext context, uint identity) : base(context, identity)
        {
        }

        protected PatchedObject(PatchedObject other) : base(other)
        {
        }
    }

    public class AppHost
    {
        [ThreadStatic]
        static AppHost current;
        static readonly AppHost main = new AppHost();

        /// <summary>The host made current on this thread, else the program's main host.</summary>
        public static AppHost Current => current ?? main;

        /// <summary>Makes this host current until the frame is disposed, when none is.</summary>
        public Frame MakeCurrentIfNone()
        {
            if (current != null)
                return default;
            current = this;
            return new Frame(true);
        }

        public readonly struct Frame : IDisposable
        {
            readonly bool madeCurrent;

            internal Frame(bool madeCurrent) => this.madeCurrent = madeCurrent;

            public void Dispose()
            {
                if (madeCurrent)
                    current = null;
            }
        }
    }

    public abstract class AssemblyInitializer
    {
        public virtual void CollectDependencies(DependencyCollector collector)
        {
        }

        public virtual void Configure(AppHost appHost)
        {
        }
    }

    public abstract class AssemblyInitializer<T> : AssemblyInitializer where T : AssemblyInitializer<T>, new()
    {
        public static readonly T Default = new T();
    }

    public abstract class PatchedAssemblyInitializer<T> : AssemblyInitializer<T> where T : PatchedAssemblyInitializer<T>, new()
    {
    }

    /// <summary>Records what an initializer adds, for the host to read.</summary>
    public sealed class DependencyCollector
    {
        public List<AssemblyInitializer> Dependencies { get; } = new();

        public List<(string Package, string Path)> Paths { get; } = new();

        public void AddDependency(AssemblyInitializer initializer) => Dependencies.Add(initializer);

        public void AddPath(string package, string path) => Paths.Add((package, path));
    }
}

namespace VL.Core.CompilerServices
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NameAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CategoryAttribute(string category) : Attribute
    {
        public string Category { get; } = category;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SmellAttribute(SymbolSmell smell) : Attribute
    {
        public SymbolSmell Smell { get; } = smell;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShowCategoryAttribute : Attribute
    {
        public ShowCategoryAttribute()
        {
        }

        public ShowCategoryAttribute(bool value) => Value = value;

        public bool Value { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CreateNewAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CreateDefaultAttribute : Attribute
    {
    }

    public static class CollectionExtensions
    {
        public static ReadOnlySpan<T> AsSpan<T>(Spread<T> spread) => spread.Items;
    }
}

namespace VL.Core.Import
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProcessNodeAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace VL.Core.Utils
{
    public static class CollectionBuilders
    {
        public static Builder<T> GetBuilder<T>(Spread<T> previous, int capacity) => new Builder<T>(previous, capacity);

        /// <summary>Collects items; Commit hands back the previous spread when it holds the same items.</summary>
        public sealed class Builder<T>(Spread<T> previous, int capacity)
        {
            readonly SpreadBuilder<T> items = new(capacity);

            public void Add(T item) => items.Add(item);

            public Spread<T> Commit()
            {
                var spread = items.ToSpread();
                return previous != null && System.Linq.Enumerable.SequenceEqual(previous, spread) ? previous : spread;
            }
        }
    }
}

// Namespaces that the generated files import but take nothing from; a namespace of another
// assembly is seen only through a type in it, so each holds an empty marker.
namespace VL.Core.Reactive { static class Namespace { } }
namespace VL.Core.Diagnostics { static class Namespace { } }
namespace VL.Lib.Reactive { static class Namespace { } }
namespace VL.Lib.Animation { static class Namespace { } }
namespace VL.Lib.Basics.Resources { static class Namespace { } }
namespace VL.Lib.IO.Notifications { static class Namespace { } }
namespace VL.Animation { static class Namespace { } }
