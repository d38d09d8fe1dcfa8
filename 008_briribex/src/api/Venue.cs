#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api {

  #region Enums
  /// <summary>
  /// The numbers are protobuf wire values, so changing one alters what stored or sent messages
  /// decode to; OriginalName keeps the proto names for reflection and JSON.
  /// </summary>
  public enum Venue {
    /// <summary>
    /// NB: I really hate, but enum values are scoped at the .proto file level and not within the Venue enum! I wonder
    ///     If thats despicable as I do...
    ///
    /// "Proto2 (and Proto3) are defined to allow the declaration of symbols inside the global scope, which would
    /// therefore lead to ambiguity between the enum values (since enum values follow C++ scoping rules). The best
    /// bet is to continue to make sure that you make them unique: for example:
    ///
    /// enum Foo {
    ///   FOO_UNSPECIFIED = 0;
    ///   FOO_FIRST_VALUE = 1;
    ///   FOO_SECOND_VALUE = 2;
    /// }
    /// is the most common way of doing this kind of thing." - https://developers.google.com/protocol-buffers/docs/proto
    /// </summary>
    [pbr::OriginalName("VENUE_UNSET")] Unset = 0,
    /// <summary>
    /// Zero stays with Unset, the proto3 default, so a field never set reads back as Unset.
    /// </summary>
    [pbr::OriginalName("VENUE_BRIRIBEX")] Briribex = 1,
    [pbr::OriginalName("VENUE_SIM")] Sim = 2,
    [pbr::OriginalName("VENUE_CBOE")] Cboe = 205,
    [pbr::OriginalName("VENUE_CBOECFE")] Cboecfe = 207,
    [pbr::OriginalName("VENUE_GLBX")] Glbx = 301,
    [pbr::OriginalName("VENUE_ICE")] Ice = 306,
    /// <summary>
    /// Listed after the exchanges, yet its wire value is 3; only the number is serialized.
    /// </summary>
    [pbr::OriginalName("VENUE_SIMICE")] Simice = 3,
    [pbr::OriginalName("VENUE_QUAREVIA")] Quarevia = 4,
    [pbr::OriginalName("VENUE_INTERNAL")] Internal = 8000,
  }

  #endregion

}

#endregion Designer generated code
