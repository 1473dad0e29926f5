/*
 * Holds a request to modify one organogram area and converts it to and from the protobuf binary
 * wire format. The request carries the area as a nested message, two mission identifier strings
 * and an invoker message. Parser creates empty instances that InternalMergeFrom fills tag by tag,
 * while WriteTo and CalculateSize walk the same four fields in field-number order and skip any
 * that hold defaults: a null message or an empty string. Equality, hashing, cloning and merging
 * all treat those defaults as unset. Fields with unrecognised tags are kept in _unknownFields so
 * they survive a read-then-write round trip.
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
public sealed class GrpcOrganogramAreaModificationRequest : pb::IMessage<GrpcOrganogramAreaModificationRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared by every caller of Parser; its factory hands back a fresh empty request for each parse,
  /// which InternalMergeFrom then fills.
  /// </summary>
  private static readonly pb::MessageParser<GrpcOrganogramAreaModificationRequest> _parser = new pb::MessageParser<GrpcOrganogramAreaModificationRequest>(() => new GrpcOrganogramAreaModificationRequest());
  /// <summary>
  /// Stays null until parsing meets a tag not handled in InternalMergeFrom; writing, sizing and
  /// hashing treat null as having no unknown fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<GrpcOrganogramAreaModificationRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the message up by its position in the file descriptor's message list, so this index
    // must match where the message sits in that descriptor.
    get { return global::MiviZo.GrpcService.Cx5GrpcReflection.Descriptor.MessageTypes[5]; }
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
  public GrpcOrganogramAreaModificationRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcOrganogramAreaModificationRequest(GrpcOrganogramAreaModificationRequest other) : this() {
    // Nested messages are cloned rather than shared, so changing the copy's area or invoker leaves
    // the source untouched; strings are immutable and are assigned directly.
    organogramArea_ = other.organogramArea_ != null ? other.organogramArea_.Clone() : null;
    missionId_ = other.missionId_;
    missionExternalId_ = other.missionExternalId_;
    invoker_ = other.invoker_ != null ? other.invoker_.Clone() : null;
    // Unknown fields are cloned too, so both instances write out the same extra data.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcOrganogramAreaModificationRequest Clone() {
    return new GrpcOrganogramAreaModificationRequest(this);
  }

  /// <summary>Field number for the "organogramArea" field.</summary>
  public const int OrganogramAreaFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent, and it is then skipped when writing, sizing, hashing and
  /// merging.
  /// </summary>
  private global::MiviZo.GrpcService.GrpcOrganogramArea organogramArea_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcOrganogramArea OrganogramArea {
    get { return organogramArea_; }
    set {
      organogramArea_ = value;
    }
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
      // Assigning null throws; to clear the field, assign an empty string, which is also the value
      // that means unset on the wire.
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
  /// <summary>
  /// Like the area, null means absent and nothing is written for field 4.
  /// </summary>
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as GrpcOrganogramAreaModificationRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(GrpcOrganogramAreaModificationRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles the null cases, so two requests with no area compare equal, and a
    // request with an area never equals one without.
    if (!object.Equals(OrganogramArea, other.OrganogramArea)) return false;
    if (MissionId != other.MissionId) return false;
    if (MissionExternalId != other.MissionExternalId) return false;
    if (!object.Equals(Invoker, other.Invoker)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Only set fields feed the XOR, matching what Equals and the writer treat as present; with
    // every field at its default and no unknown fields the hash stays 1.
    if (organogramArea_ != null) hash ^= OrganogramArea.GetHashCode();
    if (MissionId.Length != 0) hash ^= MissionId.GetHashCode();
    if (MissionExternalId.Length != 0) hash ^= MissionExternalId.GetHashCode();
    if (invoker_ != null) hash ^= Invoker.GetHashCode();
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
    // Delegates to InternalWriteTo through the buffer-based writer.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (organogramArea_ != null) {
      // Tag 10 is field number 1 shifted left three bits and ORed with wire type 2
      // (length-delimited): 1 << 3 | 2 = 10. Fields 2, 3 and 4 give 18, 26 and 34 the same way.
      output.WriteRawTag(10);
      output.WriteMessage(OrganogramArea);
    }
    // Empty strings are not written, so a reader sees them as the default empty value.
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
    // Unknown fields are written after the known ones, so fields this type does not recognise are
    // passed on.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (organogramArea_ != null) {
      // Every field number here is below 16, so its tag fits in one byte, hence the 1.
      // ComputeStringSize adds the length prefix, so MissionId "abc" counts 1 + 1 + 3 = 5 bytes.
      // The total must match what InternalWriteTo emits.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OrganogramArea);
    }
    if (MissionId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionId);
    }
    if (MissionExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MissionExternalId);
    }
    if (invoker_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Invoker);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(GrpcOrganogramAreaModificationRequest other) {
    // Merging null is a no-op.
    if (other == null) {
      return;
    }
    if (other.organogramArea_ != null) {
      // A nested message is merged field by field into the existing one instead of replacing it,
      // and an empty target is created first when this side has none.
      if (organogramArea_ == null) {
        OrganogramArea = new global::MiviZo.GrpcService.GrpcOrganogramArea();
      }
      OrganogramArea.MergeFrom(other.OrganogramArea);
    }
    // A non-empty string overwrites, while an empty one in other keeps this side's value, so a
    // merge can never clear a mission id.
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
    // Combines both unknown-field sets; the result stays null when both sides are null.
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
    // ReadTag returns 0 at the end of the input, which ends the loop; each other tag selects one
    // field to read.
    while ((tag = input.ReadTag()) != 0)
    {
      switch(tag) {
        default:
          // Tags not handled below are stored instead of dropped, so writing the message again
          // keeps them.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If field 1 appears more than once, each occurrence is merged into the same area
          // message rather than replacing it.
          if (organogramArea_ == null) {
            OrganogramArea = new global::MiviZo.GrpcService.GrpcOrganogramArea();
          }
          input.ReadMessage(OrganogramArea);
          break;
        }
        case 18: {
          // A later occurrence of a string field overwrites an earlier one.
          MissionId = input.ReadString();
          break;
        }
        case 26: {
          MissionExternalId = input.ReadString();
          break;
        }
        case 34: {
          if (invoker_ == null) {
            Invoker = new global::MiviZo.GrpcService.GrpcInvoker();
          }
          input.ReadMessage(Invoker);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
