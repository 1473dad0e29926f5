/*
 * Holds a request carrying a list of organogram areas as child sections, two mission identifier
 * strings, an invoker message and an initial-create flag, and converts it to and from the protobuf
 * binary wire format. Parsing starts from an empty instance made by Parser and fills it tag by tag
 * in InternalMergeFrom. WriteTo and CalculateSize walk the fields in field-number order, writing
 * each list entry separately and skipping empty strings, a null invoker and a false flag. Equals,
 * GetHashCode, Clone and MergeFrom follow the same rule that a default value means unset, and
 * unrecognised tags are kept in _unknownFields for round trips. Unlike the scalar fields, the list
 * is appended to on every merge rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace MiviZo.GrpcService {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class GrpcOrganogramAreaStructureRequest : pb::IMessage<GrpcOrganogramAreaStructureRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// Every parse through Parser starts from a new empty request built by this factory.
  /// </summary>
  private static readonly pb::MessageParser<GrpcOrganogramAreaStructureRequest> _parser = new pb::MessageParser<GrpcOrganogramAreaStructureRequest>(() => new GrpcOrganogramAreaStructureRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<GrpcOrganogramAreaStructureRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 in the descriptor's message list; it must match this message's position there.
    get { return global::MiviZo.GrpcService.Cx5GrpcReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcOrganogramAreaStructureRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcOrganogramAreaStructureRequest(GrpcOrganogramAreaStructureRequest other) : this() {
    // The list field is readonly, so the copy gets its own list through Clone instead of sharing
    // the source's; adding or removing entries on one does not affect the other.
    childSections_ = other.childSections_.Clone();
    missionId_ = other.missionId_;
    missionExternalId_ = other.missionExternalId_;
    invoker_ = other.invoker_ != null ? other.invoker_.Clone() : null;
    // The flag is copied by value; false is also its unset value.
    isInitialCreate_ = other.isInitialCreate_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcOrganogramAreaStructureRequest Clone() {
    return new GrpcOrganogramAreaStructureRequest(this);
  }

  /// <summary>Field number for the "childSections" field.</summary>
  public const int ChildSectionsFieldNumber = 1;
  /// <summary>
  /// Codec for list entries: each entry is written with tag 10 (field 1, wire type 2, so 1 &lt;&lt;
  /// 3 | 2) and read back with GrpcOrganogramArea's parser. WriteTo, CalculateSize and
  /// AddEntriesFrom all use it, so its tag must agree with case 10 in InternalMergeFrom.
  /// </summary>
  private static readonly pb::FieldCodec<global::MiviZo.GrpcService.GrpcOrganogramArea> _repeated_childSections_codec
      = pb::FieldCodec.ForMessage(10, global::MiviZo.GrpcService.GrpcOrganogramArea.Parser);
  /// <summary>
  /// Created once and never reassigned, which is why ChildSections has no setter; callers add,
  /// remove or clear entries on the returned list, and an empty list writes nothing.
  /// </summary>
  private readonly pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea> childSections_ = new pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::MiviZo.GrpcService.GrpcOrganogramArea> ChildSections {
    get { return childSections_; }
  }

  /// <summary>Field number for the "missionId" field.</summary>
  public const int MissionIdFieldNumber = 2;
  private string missionId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string MissionId {
    get { return missionId_; }
    set {
      // Assigning null throws; assign an empty string to clear the field.
      missionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "missionExternalId" field.</summary>
  public const int MissionExternalIdFieldNumber = 3;
  private string missionExternalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string MissionExternalId {
    get { return missionExternalId_; }
    set {
      missionExternalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "invoker" field.</summary>
  public const int InvokerFieldNumber = 4;
  private global::MiviZo.GrpcService.GrpcInvoker invoker_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcInvoker Invoker {
    get { return invoker_; }
    set {
      invoker_ = value;
    }
  }

  /// <summary>Field number for the "isInitialCreate" field.</summary>
  public const int IsInitialCreateFieldNumber = 5;
  /// <summary>
  /// False counts as unset, so it is not written, hashed or merged.
  /// </summary>
  private bool isInitialCreate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsInitialCreate {
    get { return isInitialCreate_; }
    set {
      isInitialCreate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as GrpcOrganogramAreaStructureRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(GrpcOrganogramAreaStructureRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Lists compare element by element in order, so the same areas in a different order make two
    // requests unequal.
    if(!childSections_.Equals(other.childSections_)) return false;
    if (MissionId != other.MissionId) return false;
    if (MissionExternalId != other.MissionExternalId) return false;
    if (!object.Equals(Invoker, other.Invoker)) return false;
    if (IsInitialCreate != other.IsInitialCreate) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // The list hash is XORed in whether or not the list has entries, unlike the other fields,
    // which only contribute when set.
    hash ^= childSections_.GetHashCode();
    if (MissionId.Length != 0) hash ^= MissionId.GetHashCode();
    if (MissionExternalId.Length != 0) hash ^= MissionExternalId.GetHashCode();
    if (invoker_ != null) hash ^= Invoker.GetHashCode();
    // Only true changes the hash, matching the writer, which also skips false.
    if (IsInitialCreate != false) hash ^= IsInitialCreate.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Writes one tag-10 record per entry, in list order; an empty list writes nothing.
    childSections_.WriteTo(ref output, _repeated_childSections_codec);
    if (MissionId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(MissionId);
    }
    if (MissionExternalId.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(MissionExternalId);
    }
    if (invoker_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Invoker);
    }
    // Tag 40 is field 5 with wire type 0 (varint): 5 << 3 | 0 = 40. The bool follows as a single
    // varint byte.
    if (IsInitialCreate != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsInitialCreate);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    // The codec counts a tag byte and a length prefix for every entry, plus each entry's own size.
    size += childSections_.CalculateSize(_repeated_childSections_codec);
    if (MissionId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionId);
    }
    if (MissionExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionExternalId);
    }
    if (invoker_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Invoker);
    }
    if (IsInitialCreate != false) {
      // One tag byte plus one byte for the encoded true.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(GrpcOrganogramAreaStructureRequest other) {
    if (other == null) {
      return;
    }
    // Entries from other are appended after the existing ones rather than replacing them, so
    // merging the same request twice lists its areas twice.
    childSections_.Add(other.childSections_);
    if (other.MissionId.Length != 0) {
      MissionId = other.MissionId;
    }
    if (other.MissionExternalId.Length != 0) {
      MissionExternalId = other.MissionExternalId;
    }
    if (other.invoker_ != null) {
      if (invoker_ == null) {
        Invoker = new global::MiviZo.GrpcService.GrpcInvoker();
      }
      Invoker.MergeFrom(other.Invoker);
    }
    // Only a true flag is carried over, so a merge cannot reset IsInitialCreate to false.
    if (other.IsInitialCreate != false) {
      IsInitialCreate = other.IsInitialCreate;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0)
    {
      switch(tag) {
        default:
          // Any tag other than the five handled below is preserved in _unknownFields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Reads one area per tag-10 record and appends it, so entries spread across the input
          // are collected in the order they arrive.
          childSections_.AddEntriesFrom(ref input, _repeated_childSections_codec);
          break;
        }
        case 18: {
          MissionId = input.ReadString();
          break;
        }
        case 26: {
          MissionExternalId = input.ReadString();
          break;
        }
        case 34: {
          // Repeated invoker records merge into the same invoker message rather than replacing it.
          if (invoker_ == null) {
            Invoker = new global::MiviZo.GrpcService.GrpcInvoker();
          }
          input.ReadMessage(Invoker);
          break;
        }
        case 40: {
          // A later occurrence of field 5 overwrites an earlier one.
          IsInitialCreate = input.ReadBool();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
