/*
 * Wraps four generated protobuf message classes in readonly structs that expose their fields
 * through getters only, so a holder of one of these values cannot change it through the struct.
 * The public constructor clones its source, while the implicit conversion from the mutable class
 * wraps the given object without cloning, so later edits to that object show through the wrapper.
 * Size, serialization, equality, hashing and text are all forwarded to the wrapped message. A
 * changed copy comes from `with`, which builds a fresh message from its arguments, falling back to
 * current values, and wraps it without a clone; CloneToMutable hands out an independent copy for
 * editing.
 */
#pragma warning disable 1591, 612, 618, 1573
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using briribex.api.orderman;

namespace briribex.api.admin {

  #region Messages
  /// <summary>
  /// Holder struct for C# message QUAREVIAAccountData.
  /// </summary>
  public readonly struct QUAREVIAAccountDataImmutable : IImmutableMessage {
	  /// <summary>
	  /// The wrapped message, read by every member below and never written after construction. A
	  /// default(QUAREVIAAccountDataImmutable) leaves it null, so calling any member on such a
	  /// value throws NullReferenceException.
	  /// </summary>
	  private readonly QUAREVIAAccountData _impl;
    /// <summary>
    /// Static so code holding only the wrapper type can reach the message's reflection data without
    /// an instance.
    /// </summary>
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return QUAREVIAAccountData.Descriptor; } }
    /// <summary>
    /// The explicit interface member returns the same descriptor for callers that see the value
    /// only as IImmutableMessage.
    /// </summary>
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return QUAREVIAAccountData.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    /// <summary>
    /// Serialization goes straight to the wrapped message, so the bytes written match those of the
    /// mutable message it holds.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output);}

    /// <summary>
    /// Cloning here means later edits the caller makes to src do not change this value. A null
    /// source throws NullReferenceException carrying the message name.
    /// </summary>
    public QUAREVIAAccountDataImmutable(QUAREVIAAccountData src)
    {
      if (src == null) {
        throw new System.NullReferenceException("QUAREVIAAccountData");
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// Used by the implicit conversion and by `with`, both of which pass clone: false and store the
    /// reference as given.
    /// </summary>
    private QUAREVIAAccountDataImmutable(QUAREVIAAccountData src, bool clone)
    {
      if (src == null) {
        throw new System.NullReferenceException("QUAREVIAAccountData");
      }
      _impl = clone ? src.Clone() : src;
    }

    /***********************************************************************
     * Conversion interface functions								       *
     ***********************************************************************/

    public QUAREVIAAccountData CloneToMutable()
    {
      // Returns a copy, so edits to the result cannot reach _impl or any other wrapper sharing it.
      return _impl.Clone();
    }

    /// <summary>
    /// A null input yields a null nullable instead of throwing. A non-null input is wrapped without
    /// cloning, so the caller's object stays shared: changing `other` afterwards changes what this
    /// wrapper reports.
    /// </summary>
    public static implicit operator QUAREVIAAccountDataImmutable?(QUAREVIAAccountData other)
    {
      if (other == null) {
        return null;
      }

      return new QUAREVIAAccountDataImmutable(other, clone: false);
    }

    /***********************************************************************
     * Equality functions											       *
     ***********************************************************************/

    public override bool Equals(object other)
    {
      // A boxed value of any other type, or null, gives false; a matching boxed struct is unboxed
      // and compared by message contents.
      return other is QUAREVIAAccountDataImmutable && Equals((QUAREVIAAccountDataImmutable)other);
    }

    public bool Equals(QUAREVIAAccountDataImmutable other)
    {
      // Compares by the generated message's field-by-field equality, not by reference, so two
      // wrappers around distinct but equal messages are equal.
      return _impl.Equals(other._impl);
    }

    public bool Equals(QUAREVIAAccountDataImmutable? other)
    {
      // An empty nullable is never equal to a value.
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode()
    {
      // Hash comes from the message so it agrees with Equals: wrappers with equal contents hash
      // alike.
      return _impl.GetHashCode();
    }

    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(QUAREVIAAccountDataImmutable left, QUAREVIAAccountDataImmutable right)
    {
      // No static Equals taking two of these structs is declared, so this calls
      // object.Equals(object, object), which boxes both sides and dispatches to the Equals(object)
      // override above.
      return Equals(left, right);
    }

    public static bool operator !=(QUAREVIAAccountDataImmutable left, QUAREVIAAccountDataImmutable right)
    {
      return !(left == right);
    }

    /***********************************************************************
     * Field accessors														   *
     ***********************************************************************/

    public CTICode Cti { get { return _impl.Cti; } }

    public CustomerOrFirm Origin { get { return _impl.Origin; } }

    public string ClearingAccount { get { return _impl.ClearingAccount; } }

    /// <summary>
    /// Each argument left at its default (null) keeps the current value, so a field cannot be set
    /// to null this way, but passing "" does clear a string. Example: on a value with
    /// ClearingAccount "A", with(clearing_account: "B") returns a new value with "B" and the same
    /// Cti and Origin, while the original still reads "A".
    /// </summary>
    public QUAREVIAAccountDataImmutable with(CTICode? cti = default, CustomerOrFirm? origin = default,
      string clearing_account = default)
    {
      var newObj = new QUAREVIAAccountData();
      newObj.Cti = cti ?? _impl.Cti;
      newObj.Origin = origin ?? _impl.Origin;
      newObj.ClearingAccount = clearing_account ?? _impl.ClearingAccount;

      // newObj was created here and nothing else references it, so skipping the clone cannot let
      // outside edits leak in.
      return new QUAREVIAAccountDataImmutable(newObj, clone: false);
    }
  }

  /// <summary>
  /// Holder struct for C# message ICEAccountData.
  /// </summary>
  public readonly struct ICEAccountDataImmutable : IImmutableMessage {
	  /// <summary>
	  /// Same role as the wrapped message in the struct above: read-only after construction, and
	  /// null in a default value.
	  /// </summary>
	  private readonly ICEAccountData _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return ICEAccountData.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return ICEAccountData.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output);}

    /// <summary>
    /// Clones for the same reason as the other public constructors; a null source throws
    /// NullReferenceException naming ICEAccountData.
    /// </summary>
    public ICEAccountDataImmutable(ICEAccountData src)
    {
      if (src == null) {
        throw new System.NullReferenceException("ICEAccountData");
      }
      _impl = src.Clone();
    }

    private ICEAccountDataImmutable(ICEAccountData src, bool clone)
    {
      if (src == null) {
        throw new System.NullReferenceException("ICEAccountData");
      }
      _impl = clone ? src.Clone() : src;
    }

    /***********************************************************************
     * Conversion interface functions								       *
     ***********************************************************************/

    public ICEAccountData CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>
    /// Shares rather than copies the given message, like the other implicit conversions.
    /// </summary>
    public static implicit operator ICEAccountDataImmutable?(ICEAccountData other)
    {
      if (other == null) {
        return null;
      }

      return new ICEAccountDataImmutable(other, clone: false);
    }

    /***********************************************************************
     * Equality functions											       *
     ***********************************************************************/

    public override bool Equals(object other)
    {
      return other is ICEAccountDataImmutable && Equals((ICEAccountDataImmutable)other);
    }

    public bool Equals(ICEAccountDataImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// An empty nullable compares unequal; otherwise the two wrapped messages are compared by
    /// contents.
    /// </summary>
    public bool Equals(ICEAccountDataImmutable? other)
    {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }

    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(ICEAccountDataImmutable left, ICEAccountDataImmutable right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(ICEAccountDataImmutable left, ICEAccountDataImmutable right)
    {
      return !(left == right);
    }

    /***********************************************************************
     * Field accessors														   *
     ***********************************************************************/

    public CTICode Cti { get { return _impl.Cti; } }

    public CustomerOrFirm Origin { get { return _impl.Origin; } }

    public string ClearingFirm { get { return _impl.ClearingFirm; } }

    public string ClearingAccount { get { return _impl.ClearingAccount; } }

    public string CustomerAccountRefId { get { return _impl.CustomerAccountRefId; } }

    public string AccountCode { get { return _impl.AccountCode; } }

    /// <summary>
    /// Returns the wrapped message's own map typed as a read-only dictionary, not a copy of its
    /// entries.
    /// </summary>
    public scg::IReadOnlyDictionary<string, string> MiscTags { get { return _impl.MiscTags; } }

    /// <summary>
    /// Scalar arguments follow the null-means-keep rule. For the map, misc_tags wins if given,
    /// otherwise misc_tags_mut, otherwise the current entries are copied. Passing an empty
    /// dictionary as misc_tags yields an empty map; passing null for both keeps the old entries.
    /// </summary>
    public ICEAccountDataImmutable with(CTICode? cti = default, CustomerOrFirm? origin = default,
      string clearing_firm = default, string clearing_account = default,
      string customer_account_ref_id = default, string account_code = default,
      scg::IReadOnlyDictionary<string, string> misc_tags = default,
      scg::IDictionary<string, string> misc_tags_mut = default)
    {
      var newObj = new ICEAccountData();
      newObj.Cti = cti ?? _impl.Cti;
      newObj.Origin = origin ?? _impl.Origin;
      newObj.ClearingFirm = clearing_firm ?? _impl.ClearingFirm;
      newObj.AccountCode = account_code ?? _impl.AccountCode;
      newObj.CustomerAccountRefId = customer_account_ref_id ?? _impl.CustomerAccountRefId;
      newObj.ClearingAccount = clearing_account ?? _impl.ClearingAccount;

      // newObj's map starts empty and a dictionary's keys are unique, so adding entries one by one
      // here meets no duplicate key.
      if (misc_tags != null) {
        foreach (var entry in misc_tags) {
          newObj.MiscTags.Add(entry.Key, entry.Value);
        }
      }
      else if (misc_tags_mut != null) {
        // Copies every entry of the given dictionary; later changes to that dictionary do not
        // reach newObj.
        newObj.MiscTags.Add(misc_tags_mut);
      }
      else {
        // Copies the entries rather than sharing the map, so the new message and _impl hold
        // separate maps.
        newObj.MiscTags.Add(_impl.MiscTags);
      }

      // newObj is fresh and unshared, so it is wrapped without a clone.
      return new ICEAccountDataImmutable(newObj, clone: false);
    }
  }

  /// <summary>
  /// Holder struct for C# message MDEntitlementReportUnit.
  /// </summary>
  public readonly struct MDEntitlementReportUnitImmutable : IImmutableMessage {
	  /// <summary>
	  /// Wrapped message for this struct; same rules as the fields above.
	  /// </summary>
	  private readonly MDEntitlementReportUnit _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return MDEntitlementReportUnit.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return MDEntitlementReportUnit.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output);}

    /// <summary>
    /// Clones its source; a null source throws NullReferenceException naming
    /// MDEntitlementReportUnit.
    /// </summary>
    public MDEntitlementReportUnitImmutable(MDEntitlementReportUnit src)
    {
      if (src == null) {
        throw new System.NullReferenceException("MDEntitlementReportUnit");
      }
      _impl = src.Clone();
    }

    private MDEntitlementReportUnitImmutable(MDEntitlementReportUnit src, bool clone)
    {
      if (src == null) {
        throw new System.NullReferenceException("MDEntitlementReportUnit");
      }
      _impl = clone ? src.Clone() : src;
    }

    /***********************************************************************
     * Conversion interface functions								       *
     ***********************************************************************/

    public MDEntitlementReportUnit CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>
    /// Shares rather than copies the given message; null maps to a null nullable.
    /// </summary>
    public static implicit operator MDEntitlementReportUnitImmutable?(MDEntitlementReportUnit other)
    {
      if (other == null) {
        return null;
      }

      return new MDEntitlementReportUnitImmutable(other, clone: false);
    }

    /***********************************************************************
     * Equality functions											       *
     ***********************************************************************/

    public override bool Equals(object other)
    {
      return other is MDEntitlementReportUnitImmutable && Equals((MDEntitlementReportUnitImmutable)other);
    }

    public bool Equals(MDEntitlementReportUnitImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MDEntitlementReportUnitImmutable? other)
    {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }

    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(MDEntitlementReportUnitImmutable left, MDEntitlementReportUnitImmutable right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(MDEntitlementReportUnitImmutable left, MDEntitlementReportUnitImmutable right)
    {
      return !(left == right);
    }

    /***********************************************************************
     * Field accessors														   *
     ***********************************************************************/

    public string RecordId { get { return _impl.RecordId; } }

    public string User { get { return _impl.User; } }

    public uint UserId { get { return _impl.UserId; } }

    public string Exchange { get { return _impl.Exchange; } }

    public string Mic { get { return _impl.Mic; } }

    public bool Enabled { get { return _impl.Enabled; } }

    /// <summary>
    /// Value-type fields take nullable arguments so zero and false can be set explicitly rather
    /// than being taken as "keep". Example: with(user_id: 0, enabled: false) on a value with UserId
    /// 7 and Enabled true gives UserId 0 and Enabled false, while with() gives a value equal to
    /// this one.
    /// </summary>
    public MDEntitlementReportUnitImmutable with(string record_id = default, string user = default,
      uint? user_id = default, string exchange = default,
      string mic = default, bool? enabled = default)
    {
      var newObj = new MDEntitlementReportUnit();
      newObj.RecordId = record_id ?? _impl.RecordId;
      newObj.User = user ?? _impl.User;
      // A supplied user_id, including 0, replaces the current id; only null keeps it.
      newObj.UserId = user_id ?? _impl.UserId;
      newObj.Exchange = exchange ?? _impl.Exchange;
      newObj.Mic = mic ?? _impl.Mic;
      newObj.Enabled = enabled ?? _impl.Enabled;

      // The fresh message has no other owner, so no clone is taken.
      return new MDEntitlementReportUnitImmutable(newObj, clone: false);
    }
  }


  /// <summary>
  /// Holder struct for C# message UserSymbolMDPermissionUnit.
  /// </summary>
  public readonly struct UserSymbolMDPermissionUnitImmutable : IImmutableMessage {
	  /// <summary>
	  /// Wrapped message for this struct; same rules as the fields above.
	  /// </summary>
	  private readonly UserSymbolMDPermissionUnit _impl;
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return UserSymbolMDPermissionUnit.Descriptor; } }
    global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return UserSymbolMDPermissionUnit.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output);}

    /// <summary>
    /// Clones its source; a null source throws NullReferenceException naming
    /// UserSymbolMDPermissionUnit.
    /// </summary>
    public UserSymbolMDPermissionUnitImmutable(UserSymbolMDPermissionUnit src)
    {
      if (src == null) {
        throw new System.NullReferenceException("UserSymbolMDPermissionUnit");
      }
      _impl = src.Clone();
    }

    private UserSymbolMDPermissionUnitImmutable(UserSymbolMDPermissionUnit src, bool clone)
    {
      if (src == null) {
        throw new System.NullReferenceException("UserSymbolMDPermissionUnit");
      }
      _impl = clone ? src.Clone() : src;
    }

    /***********************************************************************
     * Conversion interface functions								       *
     ***********************************************************************/

    public UserSymbolMDPermissionUnit CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>
    /// Shares rather than copies the given message; null maps to a null nullable.
    /// </summary>
    public static implicit operator UserSymbolMDPermissionUnitImmutable?(UserSymbolMDPermissionUnit other)
    {
      if (other == null) {
        return null;
      }

      return new UserSymbolMDPermissionUnitImmutable(other, clone: false);
    }

    /***********************************************************************
     * Equality functions											       *
     ***********************************************************************/

    public override bool Equals(object other)
    {
      return other is UserSymbolMDPermissionUnitImmutable && Equals((UserSymbolMDPermissionUnitImmutable)other);
    }

    public bool Equals(UserSymbolMDPermissionUnitImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UserSymbolMDPermissionUnitImmutable? other)
    {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }

    public override string ToString()
    {
      return _impl.ToString();
    }

    public static bool operator ==(UserSymbolMDPermissionUnitImmutable left, UserSymbolMDPermissionUnitImmutable right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(UserSymbolMDPermissionUnitImmutable left, UserSymbolMDPermissionUnitImmutable right)
    {
      return !(left == right);
    }

    /***********************************************************************
     * Field accessors														   *
     ***********************************************************************/

    public string RecordId { get { return _impl.RecordId; } }

    public uint UserId { get { return _impl.UserId; } }

    /// <summary>
    /// Exchange is the Venue enum here, while MDEntitlementReportUnit keeps its Exchange as a
    /// string.
    /// </summary>
    public Venue Exchange { get { return _impl.Exchange; } }

    public string Symbol { get { return _impl.Symbol; } }

    public bool Enabled { get { return _impl.Enabled; } }

    /// <summary>
    /// Same null-means-keep rule: exchange and enabled are nullable so any enum value or false can
    /// be set, and symbol: "" clears the symbol while symbol: null keeps it.
    /// </summary>
    public UserSymbolMDPermissionUnitImmutable with(string record_id = default, uint? user_id = default,
      Venue? exchange = default, string symbol = default, bool? enabled = default)
    {
      var newObj = new UserSymbolMDPermissionUnit();
      newObj.RecordId = record_id ?? _impl.RecordId;
      newObj.UserId = user_id ?? _impl.UserId;
      newObj.Exchange = exchange ?? _impl.Exchange;
      newObj.Symbol = symbol ?? _impl.Symbol;
      newObj.Enabled = enabled ?? _impl.Enabled;

      // Wrapped without a clone because newObj was built in this method and is referenced nowhere
      // else.
      return new UserSymbolMDPermissionUnitImmutable(newObj, clone: false);
    }
  }
  #endregion

}

#endregion
