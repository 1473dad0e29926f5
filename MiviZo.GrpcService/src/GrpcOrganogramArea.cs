/*
 * Holds one area record as a protobuf message. The record has string, int32 and bool fields, an
 * optional timestamp, an optional coordinate submessage and a repeated list of child records of
 * this same type, so instances nest into a tree. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which reach InternalMergeFrom, and go out through WriteTo, which
 * reaches InternalWriteTo. CalculateSize must report exactly the byte count InternalWriteTo emits.
 * All three use the same tag numbers and skip any field left at its default: empty string, zero,
 * false or null. Tags the reader does not match are kept in _unknownFields and written back out
 * after the known fields.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.IO;
using global::System.Linq;
using global::System.Threading;
using scg = global::System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using st = global::System.Threading;
using global::Google.Protobuf.WellKnownTypes;
namespace MiviZo.GrpcService {

  /// <summary>
  /// Implements IBufferMessage, so the library's WriteRawMessage and ReadRawMessage calls dispatch
  /// straight to the ref-struct based InternalWriteTo and InternalMergeFrom below. IDeepCloneable
  /// is met by Clone, and IEquatable by the typed Equals.
  /// </summary>
  public sealed class GrpcOrganogramArea : pb::IMessage<GrpcOrganogramArea>
      , pb::IMessage, global::System.IEquatable<GrpcOrganogramArea>, pb::IDeepCloneable<GrpcOrganogramArea>, pb::IBufferMessage
  {
    /// <summary>
    /// Single shared parser whose factory creates an empty instance for each parse.
    /// InternalMergeFrom then fills that instance. The child-section codec also uses this parser to
    /// build each nested child, so parsing recurses down the tree with the same code.
    /// </summary>
    private static readonly pb::MessageParser<GrpcOrganogramArea> _parser = new pb::MessageParser<GrpcOrganogramArea>(() => new GrpcOrganogramArea());
    /// <summary>
    /// Collects every field whose tag matches no case in InternalMergeFrom. It stays null until the
    /// first such tag is read, which is why Equals, GetHashCode, CalculateSize and InternalWriteTo
    /// all allow for null here.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Public entry point for decoding, for example GrpcOrganogramArea.Parser.ParseFrom(bytes),
    /// which yields a fresh instance. The same parser is handed to _repeated_childSections_codec,
    /// so nested children decode the same way.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<GrpcOrganogramArea> Parser { get { return _parser; } }

    /// <summary>
    /// Returns the reflection metadata found at index 7 of the message list in the file descriptor
    /// exposed by Cx5GrpcReflection. That index has to match this message's position in that
    /// descriptor, or reflection-based code such as ToString's JSON formatting would describe the
    /// wrong message.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::MiviZo.GrpcService.Cx5GrpcReflection.Descriptor.MessageTypes[7]; }
    }

    /// <summary>
    /// Explicit IMessage form, so code holding the instance only as IMessage still reaches the same
    /// static descriptor.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every string empty, every int at zero, both bools false, ModificationDate and Coord
    /// null and ChildSections empty. These are exactly the values the serialiser skips, so a fresh
    /// instance writes zero bytes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GrpcOrganogramArea() {
    }

    /// <summary>
    /// Copies another instance field by field. Strings and value fields are assigned directly,
    /// since .NET strings are immutable. The timestamp, the coordinate, the child list and the
    /// unknown fields are cloned, so later edits to the copy do not reach the source. Any field
    /// added to the class must be added here as well, because Clone relies on this constructor.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GrpcOrganogramArea(GrpcOrganogramArea other) : this() {
      symbolId_ = other.symbolId_;
      id_ = other.id_;
      externalId_ = other.externalId_;
      name_ = other.name_;
      missionId_ = other.missionId_;
      type_ = other.type_;
      stagingLeadingChannel_ = other.stagingLeadingChannel_;
      sectorLeadingChannel_ = other.sectorLeadingChannel_;
      phoneNumber_ = other.phoneNumber_;
      fax_ = other.fax_;
      symbolLabel_ = other.symbolLabel_;
      abbreviation_ = other.abbreviation_;
      description_ = other.description_;
      email_ = other.email_;
      radioCall_ = other.radioCall_;
      radioChannel_ = other.radioChannel_;
      mapAddress_ = other.mapAddress_;
      actualResourceLeader_ = other.actualResourceLeader_;
      actualGroupLeader_ = other.actualGroupLeader_;
      actualStaff_ = other.actualStaff_;
      leader_ = other.leader_;
      parentAreaId_ = other.parentAreaId_;
      departmentStationId_ = other.departmentStationId_;
      // A null timestamp stays null, so the copy still treats the field as absent. Substituting an
      // empty Timestamp would make it count in CalculateSize and be written by InternalWriteTo.
      modificationDate_ = other.modificationDate_ != null ? other.modificationDate_.Clone() : null;
      coord_ = other.coord_ != null ? other.coord_.Clone() : null;
      // childSections_ is readonly and initialised, so it is never null and needs no check.
      // RepeatedField.Clone clones each message element, so the whole subtree of children is
      // copied, not shared.
      childSections_ = other.childSections_.Clone();
      missionExternalId_ = other.missionExternalId_;
      isHidden_ = other.isHidden_;
      isDeleted_ = other.isDeleted_;
      mobile_ = other.mobile_;
      // UnknownFieldSet.Clone returns null for a null set, so a source without unknown fields
      // gives a copy without them.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Deep clone required by IDeepCloneable. It delegates to the copy constructor, so both nested
    /// submessages and all child sections come back as independent copies.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GrpcOrganogramArea Clone() {
      return new GrpcOrganogramArea(this);
    }

    /// <summary>Field number for the "SymbolId" field.</summary>
    public const int SymbolIdFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string rather than null. Every Length test in Equals, GetHashCode,
    /// CalculateSize, InternalWriteTo and MergeFrom depends on string fields never being null.
    /// </summary>
    private string symbolId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SymbolId {
      get { return symbolId_; }
      set {
        // CheckNotNull throws ArgumentNullException for null. To clear this or any other string
        // field, assign the empty string, which also drops the field from the encoded output.
        symbolId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 2;
    /// <summary>
    /// Field 2 with wire type 2 (length-delimited) gives the tag (2 &lt;&lt; 3) | 2 = 18. That is
    /// the value written in InternalWriteTo and matched in InternalMergeFrom.
    /// </summary>
    private string id_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Id {
      get { return id_; }
      set {
        id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExternalId" field.</summary>
    public const int ExternalIdFieldNumber = 3;
    /// <summary>
    /// Tag (3 &lt;&lt; 3) | 2 = 26. Like the other string fields, it only reaches the wire when
    /// non-empty.
    /// </summary>
    private string externalId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExternalId {
      get { return externalId_; }
      set {
        externalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    /// <summary>
    /// Tag (4 &lt;&lt; 3) | 2 = 34. An empty Name and an unset Name are indistinguishable after a
    /// round trip.
    /// </summary>
    private string name_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MissionId" field.</summary>
    public const int MissionIdFieldNumber = 5;
    /// <summary>
    /// Tag (5 &lt;&lt; 3) | 2 = 42.
    /// </summary>
    private string missionId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MissionId {
      get { return missionId_; }
      set {
        missionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 6;
    /// <summary>
    /// Plain int with no setter check. Zero is the default, so a Type of 0 is never written and
    /// reads back the same as an unset field. Its tag is (6 &lt;&lt; 3) | 0 = 48, wire type 0 being
    /// varint.
    /// </summary>
    private int type_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Type {
      get { return type_; }
      set {
        // Any int value, negatives included, is accepted here as it stands.
        type_ = value;
      }
    }

    /// <summary>Field number for the "StagingLeadingChannel" field.</summary>
    public const int StagingLeadingChannelFieldNumber = 7;
    /// <summary>
    /// Tag (7 &lt;&lt; 3) | 2 = 58.
    /// </summary>
    private string stagingLeadingChannel_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StagingLeadingChannel {
      get { return stagingLeadingChannel_; }
      set {
        stagingLeadingChannel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SectorLeadingChannel" field.</summary>
    public const int SectorLeadingChannelFieldNumber = 8;
    /// <summary>
    /// Tag (8 &lt;&lt; 3) | 2 = 66.
    /// </summary>
    private string sectorLeadingChannel_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SectorLeadingChannel {
      get { return sectorLeadingChannel_; }
      set {
        sectorLeadingChannel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PhoneNumber" field.</summary>
    public const int PhoneNumberFieldNumber = 9;
    /// <summary>
    /// Tag (9 &lt;&lt; 3) | 2 = 74.
    /// </summary>
    private string phoneNumber_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PhoneNumber {
      get { return phoneNumber_; }
      set {
        phoneNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Fax" field.</summary>
    public const int FaxFieldNumber = 10;
    /// <summary>
    /// Tag (10 &lt;&lt; 3) | 2 = 82.
    /// </summary>
    private string fax_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Fax {
      get { return fax_; }
      set {
        fax_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SymbolLabel" field.</summary>
    public const int SymbolLabelFieldNumber = 11;
    /// <summary>
    /// Tag (11 &lt;&lt; 3) | 2 = 90.
    /// </summary>
    private string symbolLabel_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SymbolLabel {
      get { return symbolLabel_; }
      set {
        symbolLabel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Abbreviation" field.</summary>
    public const int AbbreviationFieldNumber = 12;
    /// <summary>
    /// Tag (12 &lt;&lt; 3) | 2 = 98.
    /// </summary>
    private string abbreviation_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Abbreviation {
      get { return abbreviation_; }
      set {
        abbreviation_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 13;
    /// <summary>
    /// Tag (13 &lt;&lt; 3) | 2 = 106.
    /// </summary>
    private string description_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Description {
      get { return description_; }
      set {
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Email" field.</summary>
    public const int EmailFieldNumber = 14;
    /// <summary>
    /// Tag (14 &lt;&lt; 3) | 2 = 114.
    /// </summary>
    private string email_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Email {
      get { return email_; }
      set {
        email_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RadioCall" field.</summary>
    public const int RadioCallFieldNumber = 15;
    /// <summary>
    /// Tag (15 &lt;&lt; 3) | 2 = 122. This is the last single-byte tag, since 15 is the highest
    /// field number whose tag stays below 128; CalculateSize therefore adds 1 for tag bytes up to
    /// here.
    /// </summary>
    private string radioCall_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RadioCall {
      get { return radioCall_; }
      set {
        radioCall_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RadioChannel" field.</summary>
    public const int RadioChannelFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first to need a two-byte tag. (16 &lt;&lt; 3) | 2 = 130 exceeds 127, so
    /// varint encoding emits 0x82 0x01, which is why InternalWriteTo writes raw tag bytes (130, 1)
    /// and CalculateSize adds 2 here.
    /// </summary>
    private string radioChannel_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RadioChannel {
      get { return radioChannel_; }
      set {
        radioChannel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapAddress" field.</summary>
    public const int MapAddressFieldNumber = 17;
    /// <summary>
    /// Tag (17 &lt;&lt; 3) | 2 = 138, written as bytes (138, 1).
    /// </summary>
    private string mapAddress_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MapAddress {
      get { return mapAddress_; }
      set {
        mapAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActualResourceLeader" field.</summary>
    public const int ActualResourceLeaderFieldNumber = 18;
    /// <summary>
    /// Field 18, varint, tag (18 &lt;&lt; 3) | 0 = 144, written as (144, 1). A negative value is
    /// encoded sign-extended and takes ten value bytes, which ComputeInt32Size accounts for.
    /// </summary>
    private int actualResourceLeader_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ActualResourceLeader {
      get { return actualResourceLeader_; }
      set {
        actualResourceLeader_ = value;
      }
    }

    /// <summary>Field number for the "ActualGroupLeader" field.</summary>
    public const int ActualGroupLeaderFieldNumber = 19;
    /// <summary>
    /// Tag (19 &lt;&lt; 3) | 0 = 152, written as (152, 1).
    /// </summary>
    private int actualGroupLeader_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ActualGroupLeader {
      get { return actualGroupLeader_; }
      set {
        actualGroupLeader_ = value;
      }
    }

    /// <summary>Field number for the "ActualStaff" field.</summary>
    public const int ActualStaffFieldNumber = 20;
    /// <summary>
    /// Tag (20 &lt;&lt; 3) | 0 = 160, written as (160, 1).
    /// </summary>
    private int actualStaff_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ActualStaff {
      get { return actualStaff_; }
      set {
        actualStaff_ = value;
      }
    }

    /// <summary>Field number for the "Leader" field.</summary>
    public const int LeaderFieldNumber = 21;
    /// <summary>
    /// Tag (21 &lt;&lt; 3) | 2 = 170, written as (170, 1).
    /// </summary>
    private string leader_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Leader {
      get { return leader_; }
      set {
        leader_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ParentAreaId" field.</summary>
    public const int ParentAreaIdFieldNumber = 22;
    /// <summary>
    /// Tag (22 &lt;&lt; 3) | 2 = 178. Only a string is stored; nothing in this class checks it
    /// against another record's Id.
    /// </summary>
    private string parentAreaId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ParentAreaId {
      get { return parentAreaId_; }
      set {
        parentAreaId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DepartmentStationId" field.</summary>
    public const int DepartmentStationIdFieldNumber = 23;
    /// <summary>
    /// Tag (23 &lt;&lt; 3) | 2 = 186.
    /// </summary>
    private string departmentStationId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DepartmentStationId {
      get { return departmentStationId_; }
      set {
        departmentStationId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ModificationDate" field.</summary>
    public const int ModificationDateFieldNumber = 24;
    /// <summary>
    /// Null means absent. No default instance is substituted, so callers must check for null before
    /// reading it. The setter accepts null, which removes the field from the output.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp modificationDate_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp ModificationDate {
      get { return modificationDate_; }
      set {
        modificationDate_ = value;
      }
    }

    /// <summary>Field number for the "Coord" field.</summary>
    public const int CoordFieldNumber = 25;
    /// <summary>
    /// Optional submessage under field 25, tag (25 &lt;&lt; 3) | 2 = 202. Null means absent.
    /// Non-null instances are cloned in the copy constructor and merged, not replaced, by
    /// MergeFrom.
    /// </summary>
    private global::MiviZo.GrpcService.GrpcCoordinate coord_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::MiviZo.GrpcService.GrpcCoordinate Coord {
      get { return coord_; }
      set {
        coord_ = value;
      }
    }

    /// <summary>Field number for the "ChildSections" field.</summary>
    public const int ChildSectionsFieldNumber = 26;
    /// <summary>
    /// Codec for the repeated child list, built with tag 210 = (26 &lt;&lt; 3) | 2. Each child is
    /// written as its own length-delimited record under that tag and parsed with this class's
    /// Parser, so children can themselves hold children to any depth.
    /// </summary>
    private static readonly pb::FieldCodec<global::MiviZo.GrpcService.GrpcOrganogramArea> _repeated_childSections_codec
        = pb::FieldCodec.ForMessage(210, global::MiviZo.GrpcService.GrpcOrganogramArea.Parser);
    /// <summary>
    /// Readonly and created up front, so the list is never null. There is no setter: contents
    /// change through the returned list, for example Add or Clear, and are never replaced
    /// wholesale.
    /// </summary>
    private readonly pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea> childSections_ = new pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea>();
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea> ChildSections {
      // Returns the live list, not a copy, so edits through this getter change the message
      // directly.
      get { return childSections_; }
    }

    /// <summary>Field number for the "MissionExternalId" field.</summary>
    public const int MissionExternalIdFieldNumber = 27;
    /// <summary>
    /// Tag (27 &lt;&lt; 3) | 2 = 218, written as (218, 1).
    /// </summary>
    private string missionExternalId_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MissionExternalId {
      get { return missionExternalId_; }
      set {
        missionExternalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsHidden" field.</summary>
    public const int IsHiddenFieldNumber = 28;
    /// <summary>
    /// Field 28, varint, tag (28 &lt;&lt; 3) | 0 = 224. False is the default and is never written,
    /// so only true reaches the wire.
    /// </summary>
    private bool isHidden_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsHidden {
      get { return isHidden_; }
      set {
        isHidden_ = value;
      }
    }

    /// <summary>Field number for the "IsDeleted" field.</summary>
    public const int IsDeletedFieldNumber = 29;
    /// <summary>
    /// Tag (29 &lt;&lt; 3) | 0 = 232, written as (232, 1). Same rule as IsHidden: false is omitted.
    /// </summary>
    private bool isDeleted_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsDeleted {
      get { return isDeleted_; }
      set {
        isDeleted_ = value;
      }
    }

    /// <summary>Field number for the "Mobile" field.</summary>
    public const int MobileFieldNumber = 30;
    /// <summary>
    /// Field 30, tag (30 &lt;&lt; 3) | 2 = 242, written as (242, 1). This is the highest field
    /// number in the message.
    /// </summary>
    private string mobile_ = "";
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Mobile {
      get { return mobile_; }
      set {
        mobile_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The as-cast yields null for any other type, and the typed overload returns false for null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GrpcOrganogramArea);
    }

    /// <summary>
    /// Compares every field in declaration order and returns false at the first difference. Strings
    /// compare by value with the string != operator, the nested messages through object.Equals, the
    /// child list element by element in order, and finally the unknown fields. Two records with the
    /// same known fields but different unrecognised data are therefore unequal.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(GrpcOrganogramArea other) {
      // A null argument never equals an instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits the full field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SymbolId != other.SymbolId) return false;
      if (Id != other.Id) return false;
      if (ExternalId != other.ExternalId) return false;
      if (Name != other.Name) return false;
      if (MissionId != other.MissionId) return false;
      if (Type != other.Type) return false;
      if (StagingLeadingChannel != other.StagingLeadingChannel) return false;
      if (SectorLeadingChannel != other.SectorLeadingChannel) return false;
      if (PhoneNumber != other.PhoneNumber) return false;
      if (Fax != other.Fax) return false;
      if (SymbolLabel != other.SymbolLabel) return false;
      if (Abbreviation != other.Abbreviation) return false;
      if (Description != other.Description) return false;
      if (Email != other.Email) return false;
      if (RadioCall != other.RadioCall) return false;
      if (RadioChannel != other.RadioChannel) return false;
      if (MapAddress != other.MapAddress) return false;
      if (ActualResourceLeader != other.ActualResourceLeader) return false;
      if (ActualGroupLeader != other.ActualGroupLeader) return false;
      if (ActualStaff != other.ActualStaff) return false;
      if (Leader != other.Leader) return false;
      if (ParentAreaId != other.ParentAreaId) return false;
      if (DepartmentStationId != other.DepartmentStationId) return false;
      // Static object.Equals treats two nulls as equal and null against non-null as different, so
      // an absent timestamp never equals a present one, even an empty one.
      if (!object.Equals(ModificationDate, other.ModificationDate)) return false;
      if (!object.Equals(Coord, other.Coord)) return false;
      // RepeatedField equality requires the same count and pairwise-equal children in the same
      // order, which recurses into each child's own Equals.
      if(!childSections_.Equals(other.childSections_)) return false;
      if (MissionExternalId != other.MissionExternalId) return false;
      if (IsHidden != other.IsHidden) return false;
      if (IsDeleted != other.IsDeleted) return false;
      if (Mobile != other.Mobile) return false;
      // Static object.Equals again, so two messages that both parsed without unknown tags (both
      // null) compare equal here.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default field, skipping the same defaults the
    /// serialiser skips, so equal messages hash alike. Example: only Type = 5 set gives 1 ^ 5 = 4,
    /// because int.GetHashCode returns the value itself. String hashes in .NET can differ between
    /// processes, so this value should not be stored.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The Length test keeps an empty string from contributing, matching an unset field.
      if (SymbolId.Length != 0) hash ^= SymbolId.GetHashCode();
      if (Id.Length != 0) hash ^= Id.GetHashCode();
      if (ExternalId.Length != 0) hash ^= ExternalId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (MissionId.Length != 0) hash ^= MissionId.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (StagingLeadingChannel.Length != 0) hash ^= StagingLeadingChannel.GetHashCode();
      if (SectorLeadingChannel.Length != 0) hash ^= SectorLeadingChannel.GetHashCode();
      if (PhoneNumber.Length != 0) hash ^= PhoneNumber.GetHashCode();
      if (Fax.Length != 0) hash ^= Fax.GetHashCode();
      if (SymbolLabel.Length != 0) hash ^= SymbolLabel.GetHashCode();
      if (Abbreviation.Length != 0) hash ^= Abbreviation.GetHashCode();
      if (Description.Length != 0) hash ^= Description.GetHashCode();
      if (Email.Length != 0) hash ^= Email.GetHashCode();
      if (RadioCall.Length != 0) hash ^= RadioCall.GetHashCode();
      if (RadioChannel.Length != 0) hash ^= RadioChannel.GetHashCode();
      if (MapAddress.Length != 0) hash ^= MapAddress.GetHashCode();
      if (ActualResourceLeader != 0) hash ^= ActualResourceLeader.GetHashCode();
      if (ActualGroupLeader != 0) hash ^= ActualGroupLeader.GetHashCode();
      if (ActualStaff != 0) hash ^= ActualStaff.GetHashCode();
      if (Leader.Length != 0) hash ^= Leader.GetHashCode();
      if (ParentAreaId.Length != 0) hash ^= ParentAreaId.GetHashCode();
      if (DepartmentStationId.Length != 0) hash ^= DepartmentStationId.GetHashCode();
      // Checks the backing field for null before calling through the property, so an absent
      // timestamp adds nothing.
      if (modificationDate_ != null) hash ^= ModificationDate.GetHashCode();
      if (coord_ != null) hash ^= Coord.GetHashCode();
      // Always mixed in, even when the list is empty, because the list itself is never null.
      hash ^= childSections_.GetHashCode();
      if (MissionExternalId.Length != 0) hash ^= MissionExternalId.GetHashCode();
      // Only true contributes, matching InternalWriteTo's rule of omitting false.
      if (IsHidden != false) hash ^= IsHidden.GetHashCode();
      if (IsDeleted != false) hash ^= IsDeleted.GetHashCode();
      if (Mobile.Length != 0) hash ^= Mobile.GetHashCode();
      // Null when nothing unknown was parsed, so this test is required.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands the stream to the library, which dispatches to InternalWriteTo through IBufferMessage.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes each non-default field in ascending field-number order as precomputed raw tag bytes
    /// followed by the value, then appends the unknown fields. Every branch here must have a
    /// matching term in CalculateSize, or length prefixes for nested messages would be wrong.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    #pragma warning disable CS0162, CS0219, CS0612, CS0618, CS1570
      if (SymbolId.Length != 0) {
        // 10 is (1 << 3) | 2: field 1, length-delimited. WriteString then emits the UTF-8 byte
        // length as a varint, followed by the bytes.
        output.WriteRawTag(10);
        output.WriteString(SymbolId);
      }
      if (Id.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Id);
      }
      if (ExternalId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ExternalId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Name);
      }
      if (MissionId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(MissionId);
      }
      if (Type != 0) {
        // 48 is (6 << 3) | 0. Int32 uses the varint wire type, so no length prefix follows.
        output.WriteRawTag(48);
        output.WriteInt32(Type);
      }
      if (StagingLeadingChannel.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(StagingLeadingChannel);
      }
      if (SectorLeadingChannel.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(SectorLeadingChannel);
      }
      if (PhoneNumber.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(PhoneNumber);
      }
      if (Fax.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Fax);
      }
      if (SymbolLabel.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(SymbolLabel);
      }
      if (Abbreviation.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Abbreviation);
      }
      if (Description.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(Description);
      }
      if (Email.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(Email);
      }
      if (RadioCall.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(RadioCall);
      }
      if (RadioChannel.Length != 0) {
        // Two raw bytes make up one varint tag: 130 with its continuation bit set, then 1,
        // decoding to 130 = (16 << 3) | 2.
        output.WriteRawTag(130, 1);
        output.WriteString(RadioChannel);
      }
      if (MapAddress.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(MapAddress);
      }
      if (ActualResourceLeader != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(ActualResourceLeader);
      }
      if (ActualGroupLeader != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(ActualGroupLeader);
      }
      if (ActualStaff != 0) {
        output.WriteRawTag(160, 1);
        output.WriteInt32(ActualStaff);
      }
      if (Leader.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(Leader);
      }
      if (ParentAreaId.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(ParentAreaId);
      }
      if (DepartmentStationId.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(DepartmentStationId);
      }
      // Tested on the backing field. A present but empty Timestamp is still written, as tag plus a
      // zero length.
      if (modificationDate_ != null) {
        output.WriteRawTag(194, 1);
        // WriteMessage writes the nested message's size as a varint and then its fields, so the
        // nested CalculateSize must also be exact.
        output.WriteMessage(ModificationDate);
      }
      if (coord_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(Coord);
      }
      // Writes each child under tag 210 in list order. An empty list writes nothing, so no guard
      // is needed around this call.
      childSections_.WriteTo(ref output, _repeated_childSections_codec);
      if (MissionExternalId.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(MissionExternalId);
      }
      if (IsHidden != false) {
        // WriteBool emits a single varint byte, 1 for true.
        output.WriteRawTag(224, 1);
        output.WriteBool(IsHidden);
      }
      if (IsDeleted != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(IsDeleted);
      }
      if (Mobile.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(Mobile);
      }
      // Unknown fields are appended after all known fields, wherever they appeared in the parsed
      // input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    #pragma warning restore CS0162, CS0219, CS0612, CS0618, CS1570
    }

    /// <summary>
    /// Returns the exact number of bytes InternalWriteTo will produce. Each term is tag bytes plus
    /// value bytes. Example: with only Name = "abc" set, size = 1 tag byte + (1 length byte + 3
    /// UTF-8 bytes) = 5. The library uses this result to size buffers and to write the length
    /// prefix when this message is nested.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (SymbolId.Length != 0) {
        // 1 counts the single tag byte for fields 1 to 15. ComputeStringSize counts the length
        // varint plus the UTF-8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SymbolId);
      }
      if (Id.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
      }
      if (ExternalId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExternalId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (MissionId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionId);
      }
      if (Type != 0) {
        // ComputeInt32Size counts the varint bytes of the value: 1 for values 0 to 127, more for
        // larger ones, and 10 for any negative value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (StagingLeadingChannel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StagingLeadingChannel);
      }
      if (SectorLeadingChannel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SectorLeadingChannel);
      }
      if (PhoneNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PhoneNumber);
      }
      if (Fax.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Fax);
      }
      if (SymbolLabel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SymbolLabel);
      }
      if (Abbreviation.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Abbreviation);
      }
      if (Description.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      if (Email.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Email);
      }
      if (RadioCall.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RadioCall);
      }
      if (RadioChannel.Length != 0) {
        // 2 counts the two-byte tag used from field 16 onward.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(RadioChannel);
      }
      if (MapAddress.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MapAddress);
      }
      if (ActualResourceLeader != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ActualResourceLeader);
      }
      if (ActualGroupLeader != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ActualGroupLeader);
      }
      if (ActualStaff != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ActualStaff);
      }
      if (Leader.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Leader);
      }
      if (ParentAreaId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ParentAreaId);
      }
      if (DepartmentStationId.Length != 0) {
       size += 2 + pb::CodedOutputStream.ComputeStringSize(DepartmentStationId);
      }
      if (modificationDate_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ModificationDate);
      }
      if (coord_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Coord);
      }
      // The repeated field's CalculateSize includes the two tag bytes for each child as well as
      // each child's size and length prefix, so nothing is added outside the call.
      size += childSections_.CalculateSize(_repeated_childSections_codec);
      if (MissionExternalId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MissionExternalId);
      }
      if (IsHidden != false) {
        // Two tag bytes plus one byte for the bool value, which is always a single byte.
        size += 2 + 1;
      }
      if (IsDeleted != false) {
        size += 2 + 1;
      }
      if (Mobile.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Mobile);
      }
      // Must mirror the final write of unknown fields in InternalWriteTo.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another instance into this one. A non-default scalar or string in other overwrites
    /// the local value, a default leaves it alone, submessages merge field by field, the child list
    /// is appended to, and unknown fields are combined. Merging therefore never clears a field:
    /// copying an empty Name from other has no effect.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(GrpcOrganogramArea other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Example: this.SymbolId = "A". Merging other.SymbolId = "" leaves "A", while other.SymbolId
      // = "B" gives "B".
      if (other.SymbolId.Length != 0) {
        SymbolId = other.SymbolId;
      }
      if (other.Id.Length != 0) {
        Id = other.Id;
      }
      if (other.ExternalId.Length != 0) {
        ExternalId = other.ExternalId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.MissionId.Length != 0) {
        MissionId = other.MissionId;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.StagingLeadingChannel.Length != 0) {
        StagingLeadingChannel = other.StagingLeadingChannel;
      }
      if (other.SectorLeadingChannel.Length != 0) {
        SectorLeadingChannel = other.SectorLeadingChannel;
      }
      if (other.PhoneNumber.Length != 0) {
        PhoneNumber = other.PhoneNumber;
      }
      if (other.Fax.Length != 0) {
        Fax = other.Fax;
      }
      if (other.SymbolLabel.Length != 0) {
        SymbolLabel = other.SymbolLabel;
      }
      if (other.Abbreviation.Length != 0) {
        Abbreviation = other.Abbreviation;
      }
      if (other.Description.Length != 0) {
        Description = other.Description;
      }
      if (other.Email.Length != 0) {
        Email = other.Email;
      }
      if (other.RadioCall.Length != 0) {
        RadioCall = other.RadioCall;
      }
      if (other.RadioChannel.Length != 0) {
        RadioChannel = other.RadioChannel;
      }
      if (other.MapAddress.Length != 0) {
        MapAddress = other.MapAddress;
      }
      if (other.ActualResourceLeader != 0) {
        ActualResourceLeader = other.ActualResourceLeader;
      }
      if (other.ActualGroupLeader != 0) {
        ActualGroupLeader = other.ActualGroupLeader;
      }
      if (other.ActualStaff != 0) {
        ActualStaff = other.ActualStaff;
      }
      if (other.Leader.Length != 0) {
        Leader = other.Leader;
      }
      if (other.ParentAreaId.Length != 0) {
        ParentAreaId = other.ParentAreaId;
      }
      if (other.DepartmentStationId.Length != 0) {
        DepartmentStationId = other.DepartmentStationId;
      }
      // Creates an empty Timestamp when none exists, then merges into it. When both sides already
      // hold one, only other's non-default parts override the local ones.
      if (other.modificationDate_ != null) {
        if (modificationDate_ == null) {
          ModificationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        ModificationDate.MergeFrom(other.ModificationDate);
      }
      // Same pattern for the coordinate: an empty instance is created if needed, and then other's
      // values are merged in through GrpcCoordinate.MergeFrom.
      if (other.coord_ != null) {
        if (coord_ == null) {
          Coord = new global::MiviZo.GrpcService.GrpcCoordinate();
        }
        Coord.MergeFrom(other.Coord);
      }
      // Appends other's children after the existing ones, in order. Merging a record with 2
      // children into one with 3 leaves 5, and duplicates are not detected.
      childSections_.Add(other.childSections_);
      if (other.MissionExternalId.Length != 0) {
        MissionExternalId = other.MissionExternalId;
      }
      if (other.IsHidden != false) {
        IsHidden = other.IsHidden;
      }
      if (other.IsDeleted != false) {
        IsDeleted = other.IsDeleted;
      }
      if (other.Mobile.Length != 0) {
        Mobile = other.Mobile;
      }
      // Combines both unknown-field sets. If both are null the result stays null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads the stream and merges into this instance rather than resetting it, so existing values
    /// stay unless the input overrides them. Start from a new instance, or use Parser, to get a
    /// clean decode.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// nested message. Each case assigns or merges one field. A field that appears more than once
    /// keeps the last scalar value, merges repeated submessages, and appends every child record.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc doesn't understand when some code analysis rules don't apply to generated code.")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    #pragma warning disable CS0162, CS0219, CS0612, CS0618, CS1570
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case is stored rather than rejected. That includes a known field
            // arriving with another wire type, for example field 6 as (6 << 3) | 2 = 50 instead of
            // 48.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // ReadString decodes a length-prefixed UTF-8 string, and the property setter then
            // applies its not-null rule.
            SymbolId = input.ReadString();
            break;
          }
          case 18: {
            Id = input.ReadString();
            break;
          }
          case 26: {
            ExternalId = input.ReadString();
            break;
          }
          case 34: {
            Name = input.ReadString();
            break;
          }
          case 42: {
            MissionId = input.ReadString();
            break;
          }
          case 48: {
            // ReadInt32 reads a varint and truncates it to 32 bits, matching the WriteInt32
            // encoding.
            Type = input.ReadInt32();
            break;
          }
          case 58: {
            StagingLeadingChannel = input.ReadString();
            break;
          }
          case 66: {
            SectorLeadingChannel = input.ReadString();
            break;
          }
          case 74: {
            PhoneNumber = input.ReadString();
            break;
          }
          case 82: {
            Fax = input.ReadString();
            break;
          }
          case 90: {
            SymbolLabel = input.ReadString();
            break;
          }
          case 98: {
            Abbreviation = input.ReadString();
            break;
          }
          case 106: {
            Description = input.ReadString();
            break;
          }
          case 114: {
            Email = input.ReadString();
            break;
          }
          case 122: {
            RadioCall = input.ReadString();
            break;
          }
          // ReadTag returns the decoded varint, so the two-byte tag written as (130, 1) arrives
          // here as the single value 130.
          case 130: {
            RadioChannel = input.ReadString();
            break;
          }
          case 138: {
            MapAddress = input.ReadString();
            break;
          }
          case 144: {
            ActualResourceLeader = input.ReadInt32();
            break;
          }
          case 152: {
            ActualGroupLeader = input.ReadInt32();
            break;
          }
          case 160: {
            ActualStaff = input.ReadInt32();
            break;
          }
          case 170: {
            Leader = input.ReadString();
            break;
          }
          case 178: {
            ParentAreaId = input.ReadString();
            break;
          }
          case 186: {
            DepartmentStationId = input.ReadString();
            break;
          }
          case 194: {
            // An existing timestamp is reused, so a second occurrence of tag 194 merges into the
            // first instead of replacing it.
            if (modificationDate_ == null) {
              ModificationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(ModificationDate);
            break;
          }
          case 202: {
            // Same reuse rule as the timestamp: repeated coordinate records merge into one
            // instance.
            if (coord_ == null) {
              Coord = new global::MiviZo.GrpcService.GrpcCoordinate();
            }
            input.ReadMessage(Coord);
            break;
          }
          case 210: {
            // Each occurrence of tag 210 parses one child with Parser and appends it, so children
            // keep input order even when other fields are interleaved between them.
            childSections_.AddEntriesFrom(ref input, _repeated_childSections_codec);
            break;
          }
          case 218: {
            MissionExternalId = input.ReadString();
            break;
          }
          case 224: {
            // ReadBool treats any non-zero varint as true.
            IsHidden = input.ReadBool();
            break;
          }
          case 232: {
            IsDeleted = input.ReadBool();
            break;
          }
          case 242: {
            // Last case, field 30. No tag above 242 is expected, so anything higher falls to the
            // default branch.
            Mobile = input.ReadString();
            break;
          }
        }
      }
    #pragma warning restore CS0162, CS0219, CS0612, CS0618, CS1570
    }

  }
}
