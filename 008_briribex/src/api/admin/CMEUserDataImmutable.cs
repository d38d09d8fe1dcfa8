/*
 * Wraps a generated protobuf message in a read-only value type. The public constructor stores a
 * deep clone, the getters read through to it, and `with` builds a fresh message from current
 * fields plus overrides, then wraps it without another copy. Equality, hashing, size and
 * serialization delegate to the wrapped message, so wrappers with matching contents compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

namespace briribex.api.admin {
    public readonly struct CMEUserDataImmutable : IImmutableMessage {
    
    private readonly CMEUserData _impl;

    public static MessageDescriptor Descriptor { get { return CMEUserData.Descriptor; } }
    MessageDescriptor IImmutableMessage.Descriptor { get { return CMEUserData.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public CMEUserDataImmutable(CMEUserData src) {
      if (src == null) {
        throw new NullReferenceException("CMEUserData");
      }
      // Cloning means later edits to the caller's message do not show through this wrapper.
      _impl = src.Clone();
    }

    private CMEUserDataImmutable(CMEUserData src, bool clone) {
      if (src == null) {
        throw new NullReferenceException("CMEUserData");
      }
      // The clone flag lets internal callers skip the copy when they own a message that nothing
      // else holds, as `with` does.
      _impl = clone ? src.Clone() : src;
    }

    public CMEUserData CloneToMutable() { return _impl.Clone(); }
    
    /// <summary>
    /// Wraps without cloning, so the wrapper shares the given instance; a null message converts to
    /// a null nullable rather than throwing.
    /// </summary>
    public static implicit operator CMEUserDataImmutable?(CMEUserData other) {
      if (other == null) { return null; }
      return new CMEUserDataImmutable(other, false);
     }

    public override bool Equals(object other) {
      return other is CMEUserDataImmutable && Equals((CMEUserDataImmutable)other);
    }

    public bool Equals(CMEUserDataImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(CMEUserDataImmutable? other) {
      if (!other.HasValue) { return false; }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() { return _impl.GetHashCode(); }

    public override string ToString() { return _impl.ToString(); }

    public static bool operator ==(CMEUserDataImmutable left, CMEUserDataImmutable right) {
      // object.Equals boxes both operands and reaches the Equals override, which compares the
      // wrapped messages by content.
      return object.Equals(left, right);
    }

    public static bool operator !=(CMEUserDataImmutable left, CMEUserDataImmutable right) {
      return !(left == right);
    }

    public IEnumerable<CMEMicDataImmutable> MdPermissions {
      // Select is deferred, so each element is converted as the sequence is enumerated, not when
      // the property is read.
      get => _impl.MdPermissions.Select(t => (CMEMicDataImmutable)t);
    }
    public string OperatorId {
      get => _impl.OperatorId;
    }
    public string SmpId {
      get => _impl.SmpId;
    }
    public IReadOnlyDictionary<string, string> MiscTags {
      get => _impl.MiscTags;
    }
    public string SmpInstruction {
      get => _impl.SmpInstruction;
    }
    public string Location {
      get => _impl.Location;
    }
    public ProfessionalDesignation ProNonpro {
      get => _impl.ProNonpro;
    }
    public DisplayDesignation DisplayNondisplay {
      get => _impl.DisplayNondisplay;
    }
    
    /// <summary>
    /// Each null argument keeps the current value, so with(location: "x") copies every other field
    /// unchanged. A string field cannot be cleared to null this way, but an empty permissions
    /// sequence does replace the existing list.
    /// </summary>
    public CMEUserDataImmutable with(
        IEnumerable<CMEMicData> md_permissions = null,
        string operator_id = null,
        string smp_id = null,
        IReadOnlyDictionary<string, string> misc_tags = null,
        IDictionary<string, string> misc_tags_mut = null,
        string smp_instruction = null,
        string location = null,
        ProfessionalDesignation? pro_nonpro = null,
        DisplayDesignation? display_nondisplay = null
    ) {
      var ret = new CMEUserData();
      ret.MdPermissions.AddRange(md_permissions ?? _impl.MdPermissions);
      ret.OperatorId = operator_id ?? _impl.OperatorId;
      ret.SmpId = smp_id ?? _impl.SmpId;
      // misc_tags takes precedence over misc_tags_mut when both are given; the current tags are
      // copied only when both are null.
      if(misc_tags != null) {
        foreach (var kvp in misc_tags) {
          ret.MiscTags.Add(kvp.Key, kvp.Value);
        }
      }
      else if(misc_tags_mut != null) {
        ret.MiscTags.Add(misc_tags_mut);
      }
      else {
        ret.MiscTags.Add(_impl.MiscTags);
      }
      ret.SmpInstruction = smp_instruction ?? _impl.SmpInstruction;
      ret.Location = location ?? _impl.Location;
      ret.ProNonpro = pro_nonpro ?? _impl.ProNonpro;
      ret.DisplayNondisplay = display_nondisplay ?? _impl.DisplayNondisplay;
      // ret is new and referenced nowhere else, so skipping the clone still leaves it unshared.
      return new CMEUserDataImmutable(ret, false);
    }
  
  }
}
