/*
 * Finds tests by reflection and wraps them so they can be run. TestEnumerator loads each named
 * assembly and keeps every type marked with TestGroupAttribute as a TestClass. For each such type
 * it collects the public methods marked with TestAttribute as TestMethod objects. Queries filter
 * groups by TestType and match tests by group name, method name or the Owner.Method full name.
 * TestMethod.setup creates a LiveTest, which constructs a fresh instance of the owning class,
 * invokes the method on it through run, and disposes that instance when the LiveTest is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static briribex.Log;

namespace briribex.test
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TestGroupAttribute : NUnit.Framework.TestFixtureAttribute
    {
        /// <summary>
        /// Copied into TestClass.config_path and read again by TestMethod.config_path. It is null
        /// when the group sets none.
        /// </summary>
        public string ConfigPath = null;
        public bool ShouldStartServer = true;
        /// <summary>
        /// A group is Unit unless TestType is set where the attribute is applied.
        /// </summary>
        public TestGroupAttribute() : base() { this.TestType = TestType.Unit; }

        public TestType TestType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TestAttribute : NUnit.Framework.TestAttribute
    {
        /// <summary>
        /// Read through TestMethod.timeout. It is 10 unless the test sets it.
        /// </summary>
        public uint Timeout = 10;
    }

    /// <summary>
    /// TestMethod.ignored looks for this attribute type, not for NUnit's own ignore attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class IgnoreAttribute : Attribute
    {
        public IgnoreAttribute(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; }
    }

    public class TestEnumerator
    {
        public TestEnumerator(params string[] assemblies)
        {
            // Assembly.Load treats each string as an assembly name, so a name that cannot be
            // loaded throws and stops the whole enumeration. ToList runs the reflection once, so
            // later queries reuse the same TestClass and TestMethod objects.
            TestGroups = assemblies
              .Select(Assembly.Load) // Load all the assembly
              .SelectMany(a => a.GetTypes()) // Find  all the types
              .Where(t => t.GetCustomAttribute<TestGroupAttribute>() != null) // With TestGroupAttribute
              .Select(t => new TestClass(
                     t,
                     t.GetCustomAttribute<TestGroupAttribute>().TestType,
                     t.GetCustomAttribute<TestGroupAttribute>().ConfigPath,
                     t.GetMethods().Where(m => m.GetCustomAttribute<TestAttribute>() != null).Select(m => new TestMethod(t, m)).ToList()
                 )
            )
            .ToList(); // Get their methods that have TestAttribute 
        }

        public IReadOnlyCollection<TestClass> TestGroups { get; }

        /// <summary>
        /// Filters only on the group's TestType; every group whose type differs is dropped.
        /// </summary>
        public IEnumerable<TestClass> get_groups_of_type(TestType tt) => TestGroups.Where(wt => wt.test_type == tt);

        public IEnumerable<TestMethod> Tests => TestGroups.SelectMany(t => t.methods);

        public IEnumerable<TestMethod> get_of_type(TestType tt) => TestGroups.Where(wt => wt.test_type == tt).SelectMany(t => t.methods);

        /// <summary>
        /// Yields each test of the given type whose group name, method name or full name equals
        /// name exactly. A group name yields all of that group's tests: "SomeTests" gives its six
        /// tests, while "test1" gives test1 from any group.
        /// </summary>
        public IEnumerable<TestMethod> find(string name, TestType type)
        {
            foreach (TestClass g in TestGroups)
                foreach (TestMethod e in g.methods)
                    if (g.test_type == type)
                        if (g.name == name || e.name == name || e.full_name == name)
                            yield return e;
        }

        /// <summary>
        /// Distinct compares TestMethod references, which works because each TestMethod is created
        /// once in the constructor. So "SomeTests" together with "SomeTests.test1" still yields
        /// test1 only once.
        /// </summary>
        public IEnumerable<TestMethod> match(TestType type, IEnumerable<string> names)
        {
            return names.SelectMany(name => find(name, type)).Distinct();
        }
    }

    /// <summary>
    /// Describes one test group. name and assembly are derived from the reflected type.
    /// </summary>
    public class TestClass
    {
        public TestClass(Type type, TestType test_type, string config_path, IEnumerable<TestMethod> methods)
        {
            this.type = type;
            this.test_type = test_type;
            this.config_path = config_path;
            this.methods = methods;
        }

        public string name => type.Name;

        public Assembly assembly => type.Assembly;

        public Type type { get; }

        public TestType test_type { get; }

        public string config_path { get; }

        public IEnumerable<TestMethod> methods { get; }

        public override string ToString()
        {
            return "[TestGroup:" + name + "]";
        }
    }

    /// <summary>
    /// Describes one test. The attribute-based properties are read again from the method or owning
    /// type on each access.
    /// </summary>
    public class TestMethod
    {
        public TestMethod(Type o, MethodInfo m) { method = m; owner = o; }
        public MethodInfo method { get; }
        private Type owner { get; }
        public bool ignored => method.GetCustomAttribute<IgnoreAttribute>() != null;
        public string ignored_reason => method.GetCustomAttribute<IgnoreAttribute>()?.Reason;
        public string name => method.Name;
        public string full_name => owner.Name + "." + method.Name;
        /// <summary>
        /// Expects a TestAttribute on the method, which holds for every TestMethod built by
        /// TestEnumerator.
        /// </summary>
        public uint timeout => method.GetCustomAttribute<TestAttribute>().Timeout;
        public string config_path => owner.GetCustomAttribute<TestGroupAttribute>().ConfigPath;

        public override string ToString()
        {
            return "[Test:" + full_name + "]";
        }

        /// <summary>
        /// Each call builds a new instance of the owning class, so separate setups never share
        /// instance state.
        /// </summary>
        public LiveTest setup(Dictionary<string, string> param = null)
        {
            return new LiveTest(this, param);
        }

        public class LiveTest : IDisposable
        {
            private readonly object _inst;
            private bool disposed = false;
            private TestMethod _test;

            public LiveTest(TestMethod test, Dictionary<string, string> param)
            {
                _test = test;
                // A public constructor taking a string dictionary receives param, even when it is
                // null. Otherwise the parameterless constructor is used, and a non-null param is
                // only logged as an error.
                if (test.owner.GetConstructor(new[] { typeof(Dictionary<string, string>) }) != null)
                {
                    _inst = Activator.CreateInstance(test.owner, param);
                }
                else
                {
                    this._inst = Activator.CreateInstance(test.owner);
                    if (param != null)
                        Gen.error($"{test.owner} has param dict without a param ctor");
                }
            }

            /// <summary>
            /// disposing is false only when called from the finalizer, and then the test instance
            /// is not touched. The disposed flag turns repeated calls into no-ops.
            /// </summary>
            protected void Dispose(bool disposing)
            {
                Testing.info($"Called dispose in LiveTest {_test.full_name} with disposing = {disposing}");
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (this._inst is IDisposable)
                            (this._inst as IDisposable).Dispose();
                    }
                    this.disposed = true;
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                // The instance has already been disposed, so the finalizer does not need to run.
                System.GC.SuppressFinalize(this);
            }

            ~LiveTest()
            {
                Dispose(false);
            }

            /// <summary>
            /// Invokes the method with no arguments, so test methods must take no parameters. It
            /// returns null for void methods and the Task for async ones. Exceptions thrown by the
            /// test come out wrapped in TargetInvocationException.
            /// </summary>
            public object run() => _test.method.Invoke(_inst, new object[] { });
        }
    }
}
