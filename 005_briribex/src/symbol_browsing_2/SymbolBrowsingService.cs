/*
 * Defines the protobuf-net message contracts for browsing symbols and symbol categories: category
 * list and single-category requests and reports, symbol list and single-symbol requests and
 * reports, and the Symbol, SymbolCategory and ProductMetadata records they carry. Request types
 * hold the query fields, and report types wrap a single record or a get-only list that
 * protobuf-net fills in place when reading. Each optional scalar is held in a nullable backing
 * field, so "never set" is distinct from "set to the default". A ShouldSerialize method lets
 * protobuf-net skip an unset field. Every type keeps fields it does not know in
 * __pbn__extensionData, so they survive a read-then-write.
 */
#pragma warning disable CS0169, CS0649, CS1591, CS8981, IDE0079, IDE1006

using System;
using ProtoBuf;
using System.Collections.Generic;
namespace symbol_browsing_2
{
  /// <summary>
  /// One symbol record. Tags 1 to 3 are required; every other member is optional. The nested
  /// metadata types from metadata_2 are carried as sub-messages under tags 6, 15 and 16.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Symbol : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare. The storage is only
    /// created when GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// IsRequired makes protobuf-net write id, name and description on every serialization. These
    /// are plain auto-properties with no backing-field check, so a freshly built Symbol leaves them
    /// null until they are assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string name { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
    public string description { get; set; }

    /// <summary>
    /// A null here means tag 4 was never set or read. The getter hides that by returning "", so
    /// callers must use ShouldSerializecfi_code to tell "absent" apart from "empty string".
    /// </summary>
    private string __pbn__cfi_code;
    /// <summary>
    /// ObsoleteAttribute raises a compiler warning on each use from C#, but the member is still
    /// written and read under tag 4. A peer that still sends the field keeps working.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    [global::System.ComponentModel.DefaultValue("")]
    [global::System.ObsoleteAttribute]
    public string cfi_code
    {
      get => __pbn__cfi_code ?? "";
      set => __pbn__cfi_code = value;
    }
    /// <summary>
    /// protobuf-net calls ShouldSerializeX before writing member X and skips the field when it
    /// returns false. ResetX puts the member back to "not set", so it is left off the next
    /// serialization.
    /// </summary>
    public bool ShouldSerializecfi_code() => __pbn__cfi_code != null;
    public void Resetcfi_code() => __pbn__cfi_code = null;

    /// <summary>
    /// A tri-state backing field. If never set, the getter reads false and nothing is written. If
    /// set to false, the getter still reads false, but ShouldSerialize returns true and an explicit
    /// false goes on the wire.
    /// </summary>
    private bool? __pbn__has_child_symbols;
    [global::ProtoBuf.ProtoMember(5)]
    public bool has_child_symbols
    {
      get => __pbn__has_child_symbols ?? default;
      set => __pbn__has_child_symbols = value;
    }
    public bool ShouldSerializehas_child_symbols() => __pbn__has_child_symbols != null;
    public void Resethas_child_symbols() => __pbn__has_child_symbols = null;

    /// <summary>
    /// A nested message. When tag 6 is absent on the wire, the property stays null, so readers must
    /// null-check it before reading the contract metadata.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public metadata_2.ContractMetadata contract_metadata { get; set; }

    private bool? __pbn__deleted;
    [global::ProtoBuf.ProtoMember(7)]
    public bool deleted
    {
      get => __pbn__deleted ?? default;
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;

    /// <summary>
    /// Stored as long? for the same unset-versus-zero reason as the other optional scalars.
    /// </summary>
    private long? __pbn__last_trading_date;
    /// <summary>
    /// ZigZag maps signed values onto unsigned varints so that small negatives stay short. For
    /// example, 0 becomes 0, -1 becomes 1, 1 becomes 2 and -2 becomes 3. A plain varint of -1 would
    /// take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ObsoleteAttribute]
    public long last_trading_date
    {
      get => __pbn__last_trading_date ?? default;
      set => __pbn__last_trading_date = value;
    }
    public bool ShouldSerializelast_trading_date() => __pbn__last_trading_date != null;
    public void Resetlast_trading_date() => __pbn__last_trading_date = null;

    private string __pbn__maturity_month_year;
    [global::ProtoBuf.ProtoMember(9)]
    [global::System.ComponentModel.DefaultValue("")]
    [global::System.ObsoleteAttribute]
    public string maturity_month_year
    {
      get => __pbn__maturity_month_year ?? "";
      set => __pbn__maturity_month_year = value;
    }
    public bool ShouldSerializematurity_month_year() => __pbn__maturity_month_year != null;
    public void Resetmaturity_month_year() => __pbn__maturity_month_year = null;

    private string __pbn__instrument_group_name;
    [global::ProtoBuf.ProtoMember(10)]
    [global::System.ComponentModel.DefaultValue("")]
    [global::System.ObsoleteAttribute]
    public string instrument_group_name
    {
      get => __pbn__instrument_group_name ?? "";
      set => __pbn__instrument_group_name = value;
    }
    public bool ShouldSerializeinstrument_group_name() => __pbn__instrument_group_name != null;
    public void Resetinstrument_group_name() => __pbn__instrument_group_name = null;

    /// <summary>
    /// A get-only list that starts empty and is never null. Reading appends each repeated tag-12
    /// entry to it, in wire order. Declaration order does not affect the wire: tag 12 sits above
    /// tag 11 here, and only the numbers identify the fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12)]
    public List<string> category_ids { get; } = new List<string>();

    /// <summary>
    /// Backing field for tag 11. Being null means no parent id was set; the getter reports that as
    /// "".
    /// </summary>
    private string __pbn__parent_symbol_id;
    [global::ProtoBuf.ProtoMember(11)]
    [global::System.ComponentModel.DefaultValue("")]
    public string parent_symbol_id
    {
      get => __pbn__parent_symbol_id ?? "";
      set => __pbn__parent_symbol_id = value;
    }
    public bool ShouldSerializeparent_symbol_id() => __pbn__parent_symbol_id != null;
    public void Resetparent_symbol_id() => __pbn__parent_symbol_id = null;

    private string __pbn__source_symbol_id;
    [global::ProtoBuf.ProtoMember(13)]
    [global::System.ComponentModel.DefaultValue("")]
    [global::System.ObsoleteAttribute]
    public string source_symbol_id
    {
      get => __pbn__source_symbol_id ?? "";
      set => __pbn__source_symbol_id = value;
    }
    public bool ShouldSerializesource_symbol_id() => __pbn__source_symbol_id != null;
    public void Resetsource_symbol_id() => __pbn__source_symbol_id = null;

    /// <summary>
    /// ProductMetadata, defined at the end of this namespace, is a sub-message that currently
    /// carries only product_id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14)]
    public ProductMetadata product_metadata { get; set; }

    [global::ProtoBuf.ProtoMember(15)]
    public metadata_2.SecurityMetadata security_metadata { get; set; }

    [global::ProtoBuf.ProtoMember(16)]
    public metadata_2.OptionMaturityMetadata option_maturity_metadata { get; set; }

    /// <summary>
    /// Encoded as a plain unsigned varint under tag 17. An unset rank reads as 0, so use
    /// ShouldSerializerank to check whether a rank was actually sent.
    /// </summary>
    private uint? __pbn__rank;
    [global::ProtoBuf.ProtoMember(17)]
    public uint rank
    {
      get => __pbn__rank ?? default;
      set => __pbn__rank = value;
    }
    public bool ShouldSerializerank() => __pbn__rank != null;
    public void Resetrank() => __pbn__rank = null;

    /// <summary>
    /// Implemented explicitly, so it is reached only through the IExtensible interface. The helper
    /// works on __pbn__extensionData by ref, so extension storage it creates is kept in this
    /// instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// A category record. id, name and can_filter are required. Categories refer to a parent through
  /// parent_id, and symbols point back to them through Symbol.category_ids.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategory : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string name { get; set; }

    private string __pbn__description;
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("")]
    public string description
    {
      get => __pbn__description ?? "";
      set => __pbn__description = value;
    }
    public bool ShouldSerializedescription() => __pbn__description != null;
    public void Resetdescription() => __pbn__description = null;

    private string __pbn__parent_id;
    [global::ProtoBuf.ProtoMember(4)]
    [global::System.ComponentModel.DefaultValue("")]
    public string parent_id
    {
      get => __pbn__parent_id ?? "";
      set => __pbn__parent_id = value;
    }
    public bool ShouldSerializeparent_id() => __pbn__parent_id != null;
    public void Resetparent_id() => __pbn__parent_id = null;

    /// <summary>
    /// A required bool with no nullable backing field, so it is written on every serialization,
    /// even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
    public bool can_filter { get; set; }

    /// <summary>
    /// Uses ZigZag, like Symbol.last_trading_date, so that a negative exchange_id stays a short
    /// varint.
    /// </summary>
    private int? __pbn__exchange_id;
    [global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int exchange_id
    {
      get => __pbn__exchange_id ?? default;
      set => __pbn__exchange_id = value;
    }
    public bool ShouldSerializeexchange_id() => __pbn__exchange_id != null;
    public void Resetexchange_id() => __pbn__exchange_id = null;

    private string __pbn__contributor_id;
    [global::ProtoBuf.ProtoMember(7)]
    [global::System.ComponentModel.DefaultValue("")]
    public string contributor_id
    {
      get => __pbn__contributor_id ?? "";
      set => __pbn__contributor_id = value;
    }
    public bool ShouldSerializecontributor_id() => __pbn__contributor_id != null;
    public void Resetcontributor_id() => __pbn__contributor_id = null;

    /// <summary>
    /// Tag 9 is declared above deleted, which uses tag 8. Field identity comes from the tag number,
    /// not from member order.
    /// </summary>
    private uint? __pbn__instrument_business_type_id;
    [global::ProtoBuf.ProtoMember(9)]
    public uint instrument_business_type_id
    {
      get => __pbn__instrument_business_type_id ?? default;
      set => __pbn__instrument_business_type_id = value;
    }
    public bool ShouldSerializeinstrument_business_type_id() => __pbn__instrument_business_type_id != null;
    public void Resetinstrument_business_type_id() => __pbn__instrument_business_type_id = null;

    private bool? __pbn__deleted;
    [global::ProtoBuf.ProtoMember(8)]
    public bool deleted
    {
      get => __pbn__deleted ?? default;
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Both fields are optional. If both are left unset, the message serializes to nothing beyond any
  /// extension data. Setting depth to 0 explicitly writes tag 2, while leaving it unset writes
  /// nothing, even though the getter reads 0 either way.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryListRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private string __pbn__category_id;
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue("")]
    public string category_id
    {
      get => __pbn__category_id ?? "";
      set => __pbn__category_id = value;
    }
    public bool ShouldSerializecategory_id() => __pbn__category_id != null;
    public void Resetcategory_id() => __pbn__category_id = null;

    private uint? __pbn__depth;
    [global::ProtoBuf.ProtoMember(2)]
    public uint depth
    {
      get => __pbn__depth ?? default;
      set => __pbn__depth = value;
    }
    public bool ShouldSerializedepth() => __pbn__depth != null;
    public void Resetdepth() => __pbn__depth = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Reply to a category list request. The list is created empty and filled in place while reading.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryListReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<SymbolCategory> symbol_categories { get; } = new List<SymbolCategory>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Carries only an optional category_id. When it is unset, the getter reads "" and tag 1 is not
  /// written.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private string __pbn__category_id;
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue("")]
    public string category_id
    {
      get => __pbn__category_id ?? "";
      set => __pbn__category_id = value;
    }
    public bool ShouldSerializecategory_id() => __pbn__category_id != null;
    public void Resetcategory_id() => __pbn__category_id = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Wraps one SymbolCategory. The property stays null if tag 1 is absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public SymbolCategory symbol_category { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Filters categories by a single unsigned instrument_client_type. When unset, it reads as 0 but
  /// is not sent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryListByInstrumentTypeRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__instrument_client_type;
    [global::ProtoBuf.ProtoMember(1)]
    public uint instrument_client_type
    {
      get => __pbn__instrument_client_type ?? default;
      set => __pbn__instrument_client_type = value;
    }
    public bool ShouldSerializeinstrument_client_type() => __pbn__instrument_client_type != null;
    public void Resetinstrument_client_type() => __pbn__instrument_client_type = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Has the same shape as SymbolCategoryListReport but is a separate contract, so the two can
  /// change independently.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolCategoryListByInstrumentTypeReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<SymbolCategory> symbol_categories { get; } = new List<SymbolCategory>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// category_ids is repeated and always non-null. depth and parent_symbol_id are optional and use
  /// the nullable-backing pattern.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolListRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<string> category_ids { get; } = new List<string>();

    private uint? __pbn__depth;
    [global::ProtoBuf.ProtoMember(2)]
    public uint depth
    {
      get => __pbn__depth ?? default;
      set => __pbn__depth = value;
    }
    public bool ShouldSerializedepth() => __pbn__depth != null;
    public void Resetdepth() => __pbn__depth = null;

    private string __pbn__parent_symbol_id;
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("")]
    public string parent_symbol_id
    {
      get => __pbn__parent_symbol_id ?? "";
      set => __pbn__parent_symbol_id = value;
    }
    public bool ShouldSerializeparent_symbol_id() => __pbn__parent_symbol_id != null;
    public void Resetparent_symbol_id() => __pbn__parent_symbol_id = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Symbols are appended to the get-only list in the order they arrive on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolListReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<Symbol> symbols { get; } = new List<Symbol>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// symbol_id is required and written on every serialization. include_deleted is omitted unless it
  /// has been set.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string symbol_id { get; set; }

    private bool? __pbn__include_deleted;
    [global::ProtoBuf.ProtoMember(2)]
    public bool include_deleted
    {
      get => __pbn__include_deleted ?? default;
      set => __pbn__include_deleted = value;
    }
    public bool ShouldSerializeinclude_deleted() => __pbn__include_deleted != null;
    public void Resetinclude_deleted() => __pbn__include_deleted = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Wraps one Symbol, which stays null when tag 1 is absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SymbolReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public Symbol symbol { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Holds a single optional product_id. An unset id reads as "" and is not written.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ProductMetadata : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private string __pbn__product_id;
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue("")]
    public string product_id
    {
      get => __pbn__product_id ?? "";
      set => __pbn__product_id = value;
    }
    public bool ShouldSerializeproduct_id() => __pbn__product_id != null;
    public void Resetproduct_id() => __pbn__product_id = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
