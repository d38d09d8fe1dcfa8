using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api.test {
    /// <summary>
    /// Read-only wrapper over one TestResult.
    /// </summary>
    public readonly struct TestResultImmutable : briribex.api.IImmutableMessage {
        private readonly TestResult _impl;
        public static MessageDescriptor Descriptor => TestResult.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => TestResult.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public TestResultImmutable(TestResult src) {
            if (src == null) throw new NullReferenceException("TestResult");
            _impl = src.Clone();
        }
        private TestResultImmutable(TestResult src, bool clone) {
            if (src == null) throw new NullReferenceException("TestResult");
            _impl = clone ? src.Clone() : src;
        }
        public TestResult CloneToMutable() => _impl.Clone();
        public static implicit operator TestResultImmutable?(TestResult other) =>
            other != null ? new TestResultImmutable(other, false) : (TestResultImmutable?)null;
        public override bool Equals(object other) => other is TestResultImmutable && Equals((TestResultImmutable)other);
        public bool Equals(TestResultImmutable other) => _impl.Equals(other._impl);
        public bool Equals(TestResultImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(TestResultImmutable left, TestResultImmutable right) => Equals(left, right);
        public static bool operator !=(TestResultImmutable left, TestResultImmutable right) => !(left == right);
    }
}
