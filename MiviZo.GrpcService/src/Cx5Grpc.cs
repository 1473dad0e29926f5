/*
 * Two protocol buffer message types: a request holding a resource's old and new organogram area
 * ids plus mission and invoker data, and a notification pairing a mission resource with a change
 * type. Each converts between objects and the binary wire format. Writing runs from WriteTo to
 * InternalWriteTo, which emits only fields that differ from their default, and CalculateSize must
 * count exactly those same bytes. Reading runs from MergeFrom(CodedInputStream) to
 * InternalMergeFrom, which dispatches on each tag and keeps unrecognised tags in _unknownFields so
 * they are written back out. Nested GrpcInvoker, GrpcMissionResource and Timestamp values are
 * deep-cloned on copy and merged recursively rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace MiviZo.GrpcService;

#region Messages
/// <summary>
/// Request message with ten string fields, a Timestamp and two nested messages, numbered 1 to 13 on
/// the wire; a string field is left off the wire exactly when it is empty, a message field exactly
/// when it is null.
/// </summary>
public sealed class GrpcAssignResourceToOrganogramRequest : pb::IMessage<GrpcAssignResourceToOrganogramRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared by all parses; the factory gives each parse a fresh instance that InternalMergeFrom
  /// then fills.
  /// </summary>
  private static readonly pb::MessageParser<GrpcAssignResourceToOrganogramRequest> _parser = new pb::MessageParser<GrpcAssignResourceToOrganogramRequest>(() => new GrpcAssignResourceToOrganogramRequest());
  /// <summary>
  /// Holds fields read with tags this type does not recognise; stays null until the first one
  /// arrives, and is written back after the known fields so such data survives a read-write round
  /// trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<GrpcAssignResourceToOrganogramRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 8 must match this message's position in the reflection descriptor's message list;
    // another index would make reflection and JSON formatting use a different message's schema.
    get { return global::MiviZo.GrpcService.Cx5GrpcReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcAssignResourceToOrganogramRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcAssignResourceToOrganogramRequest(GrpcAssignResourceToOrganogramRequest other) : this() {
    // Strings are immutable, so copying their references is enough; the Timestamp and nested
    // messages below are cloned so that changing the copy's sub-messages leaves the original
    // untouched, and a null stays null.
    id_ = other.id_;
    externalId_ = other.externalId_;
    name_ = other.name_;
    radioCall_ = other.radioCall_;
    oldOrganogramAreaId_ = other.oldOrganogramAreaId_;
    oldOrganogramAreaExternalId_ = other.oldOrganogramAreaExternalId_;
    newOrganogramAreaId_ = other.newOrganogramAreaId_;
    newOrganogramAreaExternalId_ = other.newOrganogramAreaExternalId_;
    modificationDate_ = other.modificationDate_ != null ? other.modificationDate_.Clone() : null;
    missionId_ = other.missionId_;
    missionExternalId_ = other.missionExternalId_;
    invoker_ = other.invoker_ != null ? other.invoker_.Clone() : null;
    missionResource_ = other.missionResource_ != null ? other.missionResource_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcAssignResourceToOrganogramRequest Clone() {
    // Deep copy through the copy constructor, so the result shares no mutable sub-message with
    // this instance.
    return new GrpcAssignResourceToOrganogramRequest(this);
  }

  /// <summary>Field number for the "Id" field.</summary>
  public const int IdFieldNumber = 1;
  private string id_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Id {
    get { return id_; }
    set {
      // Null is rejected with ArgumentNullException; the empty string is the default and means the
      // field is not sent. Every other string setter in this type follows the same rule.
      id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ExternalId" field.</summary>
  public const int ExternalIdFieldNumber = 2;
  private string externalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string ExternalId {
    get { return externalId_; }
    set {
      externalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 3;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "RadioCall" field.</summary>
  public const int RadioCallFieldNumber = 4;
  private string radioCall_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string RadioCall {
    get { return radioCall_; }
    set {
      radioCall_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OldOrganogramAreaId" field.</summary>
  public const int OldOrganogramAreaIdFieldNumber = 5;
  private string oldOrganogramAreaId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string OldOrganogramAreaId {
    get { return oldOrganogramAreaId_; }
    set {
      oldOrganogramAreaId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OldOrganogramAreaExternalId" field.</summary>
  public const int OldOrganogramAreaExternalIdFieldNumber = 6;
  private string oldOrganogramAreaExternalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string OldOrganogramAreaExternalId {
    get { return oldOrganogramAreaExternalId_; }
    set {
      oldOrganogramAreaExternalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "NewOrganogramAreaId" field.</summary>
  public const int NewOrganogramAreaIdFieldNumber = 7;
  private string newOrganogramAreaId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string NewOrganogramAreaId {
    get { return newOrganogramAreaId_; }
    set {
      newOrganogramAreaId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "NewOrganogramAreaExternalId" field.</summary>
  public const int NewOrganogramAreaExternalIdFieldNumber = 8;
  private string newOrganogramAreaExternalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string NewOrganogramAreaExternalId {
    get { return newOrganogramAreaExternalId_; }
    set {
      newOrganogramAreaExternalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ModificationDate" field.</summary>
  public const int ModificationDateFieldNumber = 9;
  private global::Google.Protobuf.WellKnownTypes.Timestamp modificationDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Google.Protobuf.WellKnownTypes.Timestamp ModificationDate {
    get { return modificationDate_; }
    set {
      // Unlike the string setters, null is accepted here and means the field is absent; a null
      // value is then skipped by writing, sizing, hashing and merging. The Invoker and
      // MissionResource setters behave the same way.
      modificationDate_ = value;
    }
  }

  /// <summary>Field number for the "MissionId" field.</summary>
  public const int MissionIdFieldNumber = 10;
  private string missionId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string MissionId {
    get { return missionId_; }
    set {
      missionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "MissionExternalId" field.</summary>
  public const int MissionExternalIdFieldNumber = 11;
  private string missionExternalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string MissionExternalId {
    get { return missionExternalId_; }
    set {
      missionExternalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Invoker" field.</summary>
  public const int InvokerFieldNumber = 12;
  private global::MiviZo.GrpcService.GrpcInvoker invoker_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcInvoker Invoker {
    get { return invoker_; }
    set {
      invoker_ = value;
    }
  }

  /// <summary>Field number for the "MissionResource" field.</summary>
  public const int MissionResourceFieldNumber = 13;
  private global::MiviZo.GrpcService.GrpcMissionResource missionResource_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcMissionResource MissionResource {
    get { return missionResource_; }
    set {
      missionResource_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // An argument of any other type becomes null through as, so the typed overload returns false
    // for it.
    return Equals(other as GrpcAssignResourceToOrganogramRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(GrpcAssignResourceToOrganogramRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Strings compare by ordinal value; nested messages go through object.Equals, which treats two
    // nulls as equal and otherwise calls their own Equals. Unknown fields take part too, so two
    // requests that differ only in fields this type cannot read are not equal.
    if (Id != other.Id) return false;
    if (ExternalId != other.ExternalId) return false;
    if (Name != other.Name) return false;
    if (RadioCall != other.RadioCall) return false;
    if (OldOrganogramAreaId != other.OldOrganogramAreaId) return false;
    if (OldOrganogramAreaExternalId != other.OldOrganogramAreaExternalId) return false;
    if (NewOrganogramAreaId != other.NewOrganogramAreaId) return false;
    if (NewOrganogramAreaExternalId != other.NewOrganogramAreaExternalId) return false;
    if (!object.Equals(ModificationDate, other.ModificationDate)) return false;
    if (MissionId != other.MissionId) return false;
    if (MissionExternalId != other.MissionExternalId) return false;
    if (!object.Equals(Invoker, other.Invoker)) return false;
    if (!object.Equals(MissionResource, other.MissionResource)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so a field left empty or null contributes
    // nothing, in line with Equals. XOR ignores order, so Id "a" with Name "b" and Id "b" with
    // Name "a" can hash alike; Equals still tells them apart.
    int hash = 1;
    if (Id.Length != 0) hash ^= Id.GetHashCode();
    if (ExternalId.Length != 0) hash ^= ExternalId.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (RadioCall.Length != 0) hash ^= RadioCall.GetHashCode();
    if (OldOrganogramAreaId.Length != 0) hash ^= OldOrganogramAreaId.GetHashCode();
    if (OldOrganogramAreaExternalId.Length != 0) hash ^= OldOrganogramAreaExternalId.GetHashCode();
    if (NewOrganogramAreaId.Length != 0) hash ^= NewOrganogramAreaId.GetHashCode();
    if (NewOrganogramAreaExternalId.Length != 0) hash ^= NewOrganogramAreaExternalId.GetHashCode();
    if (modificationDate_ != null) hash ^= ModificationDate.GetHashCode();
    if (MissionId.Length != 0) hash ^= MissionId.GetHashCode();
    if (MissionExternalId.Length != 0) hash ^= MissionExternalId.GetHashCode();
    if (invoker_ != null) hash ^= Invoker.GetHashCode();
    if (missionResource_ != null) hash ^= MissionResource.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Produces JSON text meant for logs and debugging, not for transfer.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands off to the library, which calls InternalWriteTo below with a buffer-backed context.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each tag is field number times eight plus wire type, with 2 for length-delimited strings and
    // messages: Id is 1*8+2 = 10, ModificationDate 9*8+2 = 74, MissionResource 13*8+2 = 106.
    // Fields go out in ascending number order and are skipped when empty, so a default-constructed
    // request writes zero bytes.
    if (Id.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Id);
    }
    if (ExternalId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ExternalId);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Name);
    }
    if (RadioCall.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(RadioCall);
    }
    if (OldOrganogramAreaId.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(OldOrganogramAreaId);
    }
    if (OldOrganogramAreaExternalId.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(OldOrganogramAreaExternalId);
    }
    if (NewOrganogramAreaId.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(NewOrganogramAreaId);
    }
    if (NewOrganogramAreaExternalId.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(NewOrganogramAreaExternalId);
    }
    if (modificationDate_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(ModificationDate);
    }
    if (MissionId.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(MissionId);
    }
    if (MissionExternalId.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(MissionExternalId);
    }
    if (invoker_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(Invoker);
    }
    if (missionResource_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(MissionResource);
    }
    if (_unknownFields != null) {
      // Unknown fields always go last, after every known field, whatever their position in the
      // input they came from.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Must count exactly what InternalWriteTo writes, field for field, because the result sizes
    // buffers and the length prefix of an enclosing message. Every tag here is below 128 and fits
    // one varint byte, hence the 1 +; ComputeStringSize and ComputeMessageSize add the length
    // prefix and the payload. Example: Id "abc" alone gives 1 + (1 + 3) = 5.
    int size = 0;
    if (Id.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
    }
    if (ExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ExternalId);
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (RadioCall.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RadioCall);
    }
    if (OldOrganogramAreaId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OldOrganogramAreaId);
    }
    if (OldOrganogramAreaExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OldOrganogramAreaExternalId);
    }
    if (NewOrganogramAreaId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(NewOrganogramAreaId);
    }
    if (NewOrganogramAreaExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(NewOrganogramAreaExternalId);
    }
    if (modificationDate_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ModificationDate);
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
    if (missionResource_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MissionResource);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(GrpcAssignResourceToOrganogramRequest other) {
    // Merging null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Non-empty strings from other overwrite this instance's; empty ones leave the current value,
    // so merging a request with Name "" into one with Name "A" keeps "A".
    if (other.Id.Length != 0) {
      Id = other.Id;
    }
    if (other.ExternalId.Length != 0) {
      ExternalId = other.ExternalId;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.RadioCall.Length != 0) {
      RadioCall = other.RadioCall;
    }
    if (other.OldOrganogramAreaId.Length != 0) {
      OldOrganogramAreaId = other.OldOrganogramAreaId;
    }
    if (other.OldOrganogramAreaExternalId.Length != 0) {
      OldOrganogramAreaExternalId = other.OldOrganogramAreaExternalId;
    }
    if (other.NewOrganogramAreaId.Length != 0) {
      NewOrganogramAreaId = other.NewOrganogramAreaId;
    }
    if (other.NewOrganogramAreaExternalId.Length != 0) {
      NewOrganogramAreaExternalId = other.NewOrganogramAreaExternalId;
    }
    if (other.modificationDate_ != null) {
      // A sub-message is created only when missing and then merged field by field, so fields set
      // here but unset in other survive instead of being replaced by other's instance.
      if (modificationDate_ == null) {
        ModificationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
      }
      ModificationDate.MergeFrom(other.ModificationDate);
    }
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
    if (other.missionResource_ != null) {
      if (missionResource_ == null) {
        MissionResource = new global::MiviZo.GrpcService.GrpcMissionResource();
      }
      MissionResource.MergeFrom(other.MissionResource);
    }
    // Unknown fields from other are added to this message's set rather than replacing it.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // The library wraps the stream and calls InternalMergeFrom below; existing field values stay
    // unless the input carries that field.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; each case consumes exactly
    // its own field's value before the next tag is read.
    while ((tag = input.ReadTag()) != 0) {
      switch (tag) {
          default:
            // Tags not listed, including a known field number arriving with another wire type, are
            // stored rather than dropped, so InternalWriteTo emits them again later.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            continue;
        case 10: {
          // If a scalar field occurs more than once in the input, each read overwrites the
          // previous one, so the last occurrence wins.
          Id = input.ReadString();
          continue;
        }
        case 18: {
          ExternalId = input.ReadString();
          continue;
        }
        case 26: {
          Name = input.ReadString();
          continue;
        }
        case 34: {
          RadioCall = input.ReadString();
          continue;
        }
        case 42: {
          OldOrganogramAreaId = input.ReadString();
          continue;
        }
        case 50: {
          OldOrganogramAreaExternalId = input.ReadString();
          continue;
        }
        case 58: {
          NewOrganogramAreaId = input.ReadString();
          continue;
        }
        case 66: {
          NewOrganogramAreaExternalId = input.ReadString();
          continue;
        }
        case 74: {
          // A repeated occurrence of a message field merges into the instance already present
          // instead of replacing it, in the same way as MergeFrom(other).
          if (modificationDate_ == null) {
            ModificationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
          }
          input.ReadMessage(ModificationDate);
          continue;
        }
        case 82: {
          MissionId = input.ReadString();
          continue;
        }
        case 90: {
          MissionExternalId = input.ReadString();
          continue;
        }
        case 98: {
          if (invoker_ == null) {
            Invoker = new global::MiviZo.GrpcService.GrpcInvoker();
          }
          input.ReadMessage(Invoker);
          continue;
        }
        case 106: {
          if (missionResource_ == null) {
            MissionResource = new global::MiviZo.GrpcService.GrpcMissionResource();
          }
          input.ReadMessage(MissionResource);
          continue;
        }
      }
    }
  }
}

/// <summary>
/// Notification message with a nested mission resource as field 1, a change type enum as field 2
/// and a nested invoker as field 3; each is left off the wire at its default of null or
/// UndefinedMissionResourceChangeType.
/// </summary>
public sealed class GrpcMissionResourceNotification : pb::IMessage<GrpcMissionResourceNotification>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<GrpcMissionResourceNotification> _parser = new pb::MessageParser<GrpcMissionResourceNotification>(() => new GrpcMissionResourceNotification());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<GrpcMissionResourceNotification> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 9 ties this type to the entry right after the request's index 8 in the reflection
    // descriptor's message list.
    get { return global::MiviZo.GrpcService.Cx5GrpcReflection.Descriptor.MessageTypes[9]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcMissionResourceNotification() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcMissionResourceNotification(GrpcMissionResourceNotification other) : this() {
    // Both nested messages are cloned when present; the enum is a value type and copies by plain
    // assignment.
    missionResource_ = other.missionResource_ != null ? other.missionResource_.Clone() : null;
    changeType_ = other.changeType_;
    invoker_ = other.invoker_ != null ? other.invoker_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public GrpcMissionResourceNotification Clone() {
    return new GrpcMissionResourceNotification(this);
  }

  /// <summary>Field number for the "MissionResource" field.</summary>
  public const int MissionResourceFieldNumber = 1;
  private global::MiviZo.GrpcService.GrpcMissionResource missionResource_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcMissionResource MissionResource {
    get { return missionResource_; }
    set {
      missionResource_ = value;
    }
  }

  /// <summary>Field number for the "ChangeType" field.</summary>
  public const int ChangeTypeFieldNumber = 2;
  /// <summary>
  /// Starts at UndefinedMissionResourceChangeType, which InternalWriteTo, CalculateSize,
  /// GetHashCode and MergeFrom all treat as unset.
  /// </summary>
  private global::MiviZo.GrpcService.GrpcMissionResourceChangeType changeType_ = global::MiviZo.GrpcService.GrpcMissionResourceChangeType.UndefinedMissionResourceChangeType;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcMissionResourceChangeType ChangeType {
    get { return changeType_; }
    set {
      // Any value is stored, including numbers outside the enum's declared members;
      // InternalWriteTo writes such values as their integer.
      changeType_ = value;
    }
  }

  /// <summary>Field number for the "Invoker" field.</summary>
  public const int InvokerFieldNumber = 3;
  private global::MiviZo.GrpcService.GrpcInvoker invoker_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::MiviZo.GrpcService.GrpcInvoker Invoker {
    get { return invoker_; }
    set {
      invoker_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as GrpcMissionResourceNotification);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(GrpcMissionResourceNotification other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(MissionResource, other.MissionResource)) return false;
    // The enum compares by its numeric value.
    if (ChangeType != other.ChangeType) return false;
    if (!object.Equals(Invoker, other.Invoker)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (missionResource_ != null) hash ^= MissionResource.GetHashCode();
    // The undefined value is skipped like an empty string in the request, so setting ChangeType
    // back to it leaves the hash as it would be without that field.
    if (ChangeType != global::MiviZo.GrpcService.GrpcMissionResourceChangeType.UndefinedMissionResourceChangeType) hash ^= ChangeType.GetHashCode();
    if (invoker_ != null) hash ^= Invoker.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // MissionResource (1*8+2 = 10) and Invoker (3*8+2 = 26) are length-delimited; ChangeType uses
    // varint wire type 0, giving 2*8+0 = 16.
    if (missionResource_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(MissionResource);
    }
    if (ChangeType != global::MiviZo.GrpcService.GrpcMissionResourceChangeType.UndefinedMissionResourceChangeType) {
      output.WriteRawTag(16);
      // The enum goes out as its int value, encoded by WriteEnum as a varint.
      output.WriteEnum((int) ChangeType);
    }
    if (invoker_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Invoker);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo above field for field; each of the three tags fits one byte.
    int size = 0;
    if (missionResource_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MissionResource);
    }
    if (ChangeType != global::MiviZo.GrpcService.GrpcMissionResourceChangeType.UndefinedMissionResourceChangeType) {
      // ComputeEnumSize gives the varint length of the int value, e.g. 1 byte for values 1 to 127,
      // so a set ChangeType in that range costs 2 bytes with its tag.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChangeType);
    }
    if (invoker_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Invoker);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(GrpcMissionResourceNotification other) {
    // Merging null is a no-op.
    if (other == null) {
      return;
    }
    if (other.missionResource_ != null) {
      if (missionResource_ == null) {
        MissionResource = new global::MiviZo.GrpcService.GrpcMissionResource();
      }
      MissionResource.MergeFrom(other.MissionResource);
    }
    // Only a non-default change type overwrites, so merging a notification whose ChangeType is
    // UndefinedMissionResourceChangeType keeps the current value.
    if (other.ChangeType != global::MiviZo.GrpcService.GrpcMissionResourceChangeType.UndefinedMissionResourceChangeType) {
      ChangeType = other.ChangeType;
    }
    if (other.invoker_ != null) {
      if (invoker_ == null) {
        Invoker = new global::MiviZo.GrpcService.GrpcInvoker();
      }
      Invoker.MergeFrom(other.Invoker);
    }
    // Unknown fields from other are added to this message's set.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Routes through the library to InternalMergeFrom below.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    // break leaves only the switch, so the while loop goes on to the next tag, the same flow as
    // continue in the request type above.
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          if (missionResource_ == null) {
            MissionResource = new global::MiviZo.GrpcService.GrpcMissionResource();
          }
          // A second MissionResource occurrence merges into the first rather than replacing it.
          input.ReadMessage(MissionResource);
          break;
        }
        case 16: {
          // The int is cast without a range check, so a number the enum does not declare is kept
          // in ChangeType rather than moved to the unknown fields.
          ChangeType = (global::MiviZo.GrpcService.GrpcMissionResourceChangeType) input.ReadEnum();
          break;
        }
        case 26: {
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

#endregion Messages
#endregion Designer generated code
