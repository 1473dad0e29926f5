/*
 * Reads legacy .NET binary-format (NRBF) payloads and rebuilds CXDF and CMDX DTOs from the decoded
 * record graph. A caller can check IsBinaryFormatterPayload first and then call TryDeserializeCxdf
 * or TryDeserializeCmdx. Each of these decodes the root ClassRecord and walks serialized List<T>
 * records through GetListItems, using their _size and _items members. Array elements are taken
 * from the decoder's non-public record list by reflection, with member references resolved against
 * its record map; GetArray is used when that yields nothing. The public entry points catch
 * failures and return false or null rather than throwing, and the list readers skip elements whose
 * shape is unexpected.
 */
using Common.Enums;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Dto;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.DTO.Missions;
using System.Collections;
using System.Formats.Nrbf;
using System.Reflection;

namespace DomainServices.Services.Administration
{
    internal static class NrbfLegacyDeserializer
    {
        public static bool IsBinaryFormatterPayload(byte[] fileData)
        {
            // Null arrays and arrays shorter than 17 bytes are rejected before any stream is
            // created.
            if (fileData == null || fileData.Length < 17)
            {
                return false;
            }

            try
            {
                using var stream = new MemoryStream(fileData);
                // Only the header is inspected here, and any exception from the check is reported
                // as false.
                return NrbfDecoder.StartsWithPayloadHeader(stream);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null unless the root is a class record holding a Data list in one of the two
        /// known shapes. A list with zero elements also gives null, because both shape readers
        /// return null when the size is zero.
        /// </summary>
        public static CxdfDto? TryDeserializeCxdf(byte[] fileData)
        {
            try
            {
                using var stream = new MemoryStream(fileData);
                var root = NrbfDecoder.Decode(stream) as ClassRecord;
                if (root == null)
                {
                    return null;
                }

                // Members are looked up by their auto-property backing-field names, which is how
                // they are stored in the payload.
                var dataRecord = root.GetClassRecord("<Data>k__BackingField");
                if (dataRecord != null)
                {
                    // The current shape is tried first. It is recognised only when the first
                    // element has a Category member, so older tuple lists return null here and
                    // fall through to the deprecated reader.
                    var exportSections = TryReadCxdfExportSections(dataRecord);
                    if (exportSections != null && exportSections.Count > 0)
                    {
                        string? version = null;
                        try { version = root.GetString("<Version>k__BackingField"); } catch { /* nincs version mezo */ }

                        return new CxdfDto
                        {
                            Data = exportSections,
                            Version = version
                        };
                    }

                    // This is the deprecated shape: a list of tuples whose elements expose m_Item1
                    // and m_Item2.
                    var deprecated = TryReadCxdfDeprecated(dataRecord);
                    if (deprecated != null && deprecated.Count > 0)
                    {
                        string? version = null;
                        try { version = root.GetString("<Version>k__BackingField"); } catch { /* nincs version mezo */ }

                        var dto = new CxdfDto_deprecated
                        {
                            Data = deprecated,
                            Version = version
                        };
                        // The deprecated DTO is converted, so this branch also returns the current
                        // CxdfDto type.
                        return dto.Convert();
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A CMDX list may sit under a Data backing field or, when the root is itself a tuple,
        /// under m_Item1. If both exist, Data is used. Exceptions from the list readers become a
        /// null result here.
        /// </summary>
        public static CmdxDto? TryDeserializeCmdx(byte[] fileData)
        {
            try
            {
                using var stream = new MemoryStream(fileData);
                var root = NrbfDecoder.Decode(stream) as ClassRecord;
                if (root == null)
                {
                    return null;
                }

                var dataRecord = root.GetClassRecord("<Data>k__BackingField");
                if (dataRecord != null)
                {
                    return new CmdxDto { Data = ReadCmdxOuterList(dataRecord) };
                }

                var item1Record = root.GetClassRecord("m_Item1");
                if (item1Record != null)
                {
                    return new CmdxDto { Data = ReadCmdxOuterList(item1Record) };
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when the list is empty or its first element lacks
        /// Category; the caller reads that as a signal to try the deprecated shape. Only the first
        /// element is checked. Any exception from a section or detail read makes the whole result
        /// null.
        /// </summary>
        private static List<CxdfExportSection>? TryReadCxdfExportSections(ClassRecord listRecord)
        {
            try
            {
                var (size, items) = GetListItems(listRecord);
                if (size == 0 || items.Length == 0)
                {
                    return null;
                }

                var prototype = items[0] as ClassRecord;
                if (prototype == null || (!HasMember(prototype, "<Category>k__BackingField") && !HasMember(prototype, "Category")))
                {
                    return null;
                }

                var result = new List<CxdfExportSection>();
                // _items is the list's backing array, and its capacity can exceed _size, so the
                // loop stops at the smaller of the two. For example, size 3 with capacity 4 reads
                // indices 0 to 2.
                for (var index = 0; index < size && index < items.Length; index++)
                {
                    var section = items[index] as ClassRecord;
                    if (section == null)
                    {
                        continue;
                    }

                    var item = ReadCxdfExportSection(section);
                    if (item != null)
                    {
                        result.Add(item);
                    }
                }

                return result;
            }
            catch
            {
                return null;
            }
        }

        private static CxdfExportSection? ReadCxdfExportSection(ClassRecord record)
        {
            // Both the backing-field name and the plain name are tried. This covers types
            // serialized with auto-properties and types serialized with plain fields.
            var category = ReadEnumFromRecord<AdminCategoryEnum>(
                record,
                backingFieldName: "<Category>k__BackingField",
                propertyName: "Category");

            var detailsListRecord =
                record.GetClassRecord("<Details>k__BackingField") ??
                record.GetClassRecord("Details");

            var details = new List<CxdfExportDetail>();
            if (detailsListRecord != null)
            {
                var (size, items) = GetListItems(detailsListRecord);
                for (var index = 0; index < size && index < items.Length; index++)
                {
                    var detail = items[index] as ClassRecord;
                    if (detail == null)
                    {
                        continue;
                    }

                    var item = ReadCxdfExportDetail(detail);
                    if (item != null)
                    {
                        details.Add(item);
                    }
                }
            }

            // A section is still produced when Details is missing; its detail list is then empty.
            return new CxdfExportSection(category, details);
        }

        private static CxdfExportDetail? ReadCxdfExportDetail(ClassRecord record)
        {
            var item = ReadEnumFromRecord<ExportItemEnum>(
                record,
                backingFieldName: "<Item>k__BackingField",
                propertyName: "Item");

            var dataListRecord =
                record.GetClassRecord("<Data>k__BackingField") ??
                record.GetClassRecord("Data");

            // A missing Data member gives an empty string list rather than dropping the detail.
            var data = dataListRecord != null ? ReadStringList(dataListRecord) : new List<string>();

            return new CxdfExportDetail(item, data);
        }

        private static List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<string>>>>>? TryReadCxdfDeprecated(ClassRecord listRecord)
        {
            try
            {
                var (size, items) = GetListItems(listRecord);
                if (size == 0 || items.Length == 0)
                {
                    return null;
                }

                var prototype = items[0] as ClassRecord;
                // Only the first element is checked for m_Item1, mirroring the Category check of
                // the current shape.
                if (prototype == null || !HasMember(prototype, "m_Item1"))
                {
                    return null;
                }

                var result = new List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<string>>>>>();
                for (var outerIndex = 0; outerIndex < size && outerIndex < items.Length; outerIndex++)
                {
                    var outerElement = items[outerIndex] as ClassRecord;
                    if (outerElement == null)
                    {
                        continue;
                    }

                    // ReadEnum throws if m_Item1 is missing, and the outer catch then turns the
                    // whole list into null. Elements with no m_Item2 list are skipped.
                    var import1 = ReadEnum<Import1Enum>(outerElement, "m_Item1");
                    var middleListRecord = outerElement.GetClassRecord("m_Item2");
                    if (middleListRecord == null)
                    {
                        continue;
                    }

                    result.Add(Tuple.Create(import1, ReadCxdfMiddleList(middleListRecord)));
                }

                return result;
            }
            catch
            {
                return null;
            }
        }

        private static List<Tuple<Import2Enum, List<string>>> ReadCxdfMiddleList(ClassRecord listRecord)
        {
            var (size, items) = GetListItems(listRecord);
            var result = new List<Tuple<Import2Enum, List<string>>>();
            for (var index = 0; index < size && index < items.Length; index++)
            {
                var inner = items[index] as ClassRecord;
                if (inner == null)
                {
                    continue;
                }

                // No try block here; a missing m_Item1 throws up to TryReadCxdfDeprecated, which
                // returns null.
                var import2 = ReadEnum<Import2Enum>(inner, "m_Item1");
                var strings = inner.GetClassRecord("m_Item2");
                if (strings == null)
                {
                    continue;
                }

                result.Add(Tuple.Create(import2, ReadStringList(strings)));
            }

            return result;
        }

        /// <summary>
        /// Unlike GetListItems, this asks the decoder directly for a typed string array, with null
        /// entries allowed, and trims the unused capacity slots with Take(size).
        /// </summary>
        private static List<string> ReadStringList(ClassRecord listRecord)
        {
            var size = listRecord.GetInt32("_size");
            var arrayRecord = listRecord.GetArrayRecord("_items");
            if (arrayRecord == null)
            {
                return new List<string>();
            }

            var items = (string[])arrayRecord.GetArray(typeof(string[]), true)!;
            return items.Take(size).ToList();
        }

        /// <summary>
        /// There is no try block in this chain, so an exception here or in the nested readers
        /// reaches TryDeserializeCmdx, which returns null.
        /// </summary>
        private static List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<object>>>>>? ReadCmdxOuterList(ClassRecord listRecord)
        {
            var (size, items) = GetListItems(listRecord);
            var result = new List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<object>>>>>();
            for (var outerIndex = 0; outerIndex < size && outerIndex < items.Length; outerIndex++)
            {
                var outerElement = items[outerIndex] as ClassRecord;
                if (outerElement == null)
                {
                    continue;
                }

                var import1 = ReadEnum<Import1Enum>(outerElement, "m_Item1");
                var middleListRecord = outerElement.GetClassRecord("m_Item2");
                if (middleListRecord == null)
                {
                    continue;
                }

                result.Add(Tuple.Create(import1, ReadCmdxMiddleList(middleListRecord)));
            }

            return result;
        }

        private static List<Tuple<Import2Enum, List<object>>> ReadCmdxMiddleList(ClassRecord listRecord)
        {
            var (size, items) = GetListItems(listRecord);
            var result = new List<Tuple<Import2Enum, List<object>>>();
            for (var index = 0; index < size && index < items.Length; index++)
            {
                var inner = items[index] as ClassRecord;
                if (inner == null)
                {
                    continue;
                }

                // The inner tuple's m_Item2 is read as a list of objects. Only entries that are
                // symbol class records end up in it.
                var import2 = ReadEnum<Import2Enum>(inner, "m_Item1");
                var data = inner.GetClassRecord("m_Item2");
                if (data == null)
                {
                    continue;
                }

                result.Add(Tuple.Create(import2, ReadObjectList(data)));
            }

            return result;
        }

        /// <summary>
        /// Non-class-record elements are skipped, and each class record is read as a SymbolDTO. The
        /// returned list is typed as object to fit the CMDX tuple structure.
        /// </summary>
        private static List<object> ReadObjectList(ClassRecord listRecord)
        {
            var (size, items) = GetListItems(listRecord);
            var result = new List<object>();
            for (var index = 0; index < size && index < items.Length; index++)
            {
                var record = items[index] as ClassRecord;
                if (record == null)
                {
                    continue;
                }

                var symbol = TryReadSymbolDto(record);
                if (symbol != null)
                {
                    result.Add((object)symbol);
                }
            }

            return result;
        }

        private static SymbolDTO? TryReadSymbolDto(ClassRecord record)
        {
            try
            {
                // Each member is read in its own try block, so a missing or differently typed
                // member leaves that property at its default instead of discarding the whole
                // symbol.
                var symbol = new SymbolDTO();

                try { symbol.SymbolName = record.GetString("<SymbolName>k__BackingField"); } catch { }
                try { symbol.SymbolCategory = record.GetString("<SymbolCategory>k__BackingField"); } catch { }
                try { symbol.SymbolXml = record.GetString("<SymbolXml>k__BackingField"); } catch { }
                try { symbol.IsUnitBaseSymbol = record.GetBoolean("<IsUnitBaseSymbol>k__BackingField"); } catch { }
                try { symbol.IsMissionSymbol = record.GetBoolean("<IsMissionSymbol>k__BackingField"); } catch { }
                try { symbol.Id = record.GetInt32("<Id>k__BackingField"); } catch { }
                try { symbol.Deleted = record.GetBoolean("<Deleted>k__BackingField"); } catch { }
                try { symbol.IsFavourite = record.GetBoolean("<IsFavourite>k__BackingField"); } catch { }

                try
                {
                    var imageRecord = record.GetSerializationRecord("<Image>k__BackingField");
                    // Image is set only when it is stored as a byte array record; in every other
                    // case it keeps its default.
                    if (imageRecord is SZArrayRecord<byte> szarrayRecord)
                    {
                        symbol.Image = szarrayRecord.GetArray(true);
                    }
                }
                catch { }

                return symbol;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the list's _size together with its backing-array elements as raw records. The
        /// reflective route is tried first, and GetArray is used only when that yields nothing. A
        /// missing _items array, or an InvalidOperationException from GetArray, reports the list as
        /// empty with size 0; other exceptions propagate.
        /// </summary>
        private static (int size, object[] items) GetListItems(ClassRecord listRecord)
        {
            var size = listRecord.GetInt32("_size");
            var arrayRecord = listRecord.GetArrayRecord("_items");
            if (arrayRecord == null)
            {
                return (0, Array.Empty<object>());
            }

            var items = ExtractRecordsViaReflection(arrayRecord);
            if (items.Length == 0)
            {
                try
                {
                    var recordsArray = (object[])arrayRecord.GetArray(typeof(object[]), true)!;
                    return (size, recordsArray);
                }
                catch (InvalidOperationException)
                {
                    return (0, Array.Empty<object>());
                }
            }

            return (size, items);
        }

        private static object[] ExtractRecordsViaReflection(ArrayRecord arrayRecord)
        {
            // An empty or unfound internal list gives an empty array, which makes GetListItems
            // fall back to GetArray.
            var recordsList = FindInternalRecordsList(arrayRecord);
            if (recordsList == null || recordsList.Count == 0)
            {
                return Array.Empty<object>();
            }

            var items = new object[recordsList.Count];
            for (var index = 0; index < recordsList.Count; index++)
            {
                // Each element goes through ResolveRecord, so references to records stored
                // elsewhere in the stream become the target records before callers cast them.
                items[index] = ResolveRecord(recordsList[index]);
            }

            return items;
        }

        /// <summary>
        /// Walks the concrete type and then its base types, returning the first non-public instance
        /// field whose value is a list or sequence of SerializationRecord. A sequence that is not a
        /// list is copied with ToList.
        /// </summary>
        private static IList<SerializationRecord>? FindInternalRecordsList(ArrayRecord arrayRecord)
        {
            for (var type = arrayRecord.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(arrayRecord);
                    if (value == null)
                    {
                        continue;
                    }

                    if (value is IList<SerializationRecord> list)
                    {
                        return list;
                    }

                    if (value is IEnumerable<SerializationRecord> enumerable)
                    {
                        return enumerable.ToList();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A member-reference record points at a record stored elsewhere in the stream. The target
        /// is looked up through the record's Reference id and the internal _map dictionary of its
        /// RecordMap. Records that are not references, and lookups that fail at any step, return
        /// the record unchanged; callers then skip it when the ClassRecord cast fails.
        /// </summary>
        private static SerializationRecord ResolveRecord(SerializationRecord? record)
        {
            if (record == null || record.RecordType != SerializationRecordType.MemberReference)
            {
                return record!;
            }

            try
            {
                var recordProperty = record.GetType().GetProperty("Reference", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                var referenceId = recordProperty?.GetValue(record);
                if (referenceId == null)
                {
                    return record;
                }

                var recordMapField = record.GetType().GetProperty("RecordMap", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                var recordMap = recordMapField?.GetValue(record);
                if (recordMap == null)
                {
                    return record;
                }

                var mapInternalField = recordMap.GetType().GetField("_map", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                var mapObject = mapInternalField?.GetValue(recordMap);
                if (mapObject is IDictionary mapDict && mapDict.Contains(referenceId))
                {
                    return (mapDict[referenceId] as SerializationRecord) ?? record;
                }
            }
            catch
            {
                // Barmilyen belso belso allapot valtozasa eseten visszaesel a nyers MemberReference record-ra.
            }

            return record;
        }

        /// <summary>
        /// An enum value can arrive as a boxed enum class record whose value__ member holds the
        /// number, as a plain int, or as another primitive passed through Convert.ToInt32. For
        /// example, a raw long 2 becomes int 2 and then the enum member with value 2. Enum.ToObject
        /// does not check that the number is defined, so unknown values pass through.
        /// </summary>
        private static TEnum ReadEnum<TEnum>(ClassRecord parentRecord, string memberName) where TEnum : struct, Enum
        {
            var raw = parentRecord.GetRawValue(memberName);
            var intValue = raw switch
            {
                ClassRecord enumRecord => enumRecord.GetInt32("value__"),
                int plain => plain,
                _ => Convert.ToInt32(raw)
            };

            return (TEnum)Enum.ToObject(typeof(TEnum), intValue);
        }

        /// <summary>
        /// Any failure under the backing-field name is retried under the property name. If that
        /// also fails, the second exception propagates to the caller.
        /// </summary>
        private static TEnum ReadEnumFromRecord<TEnum>(ClassRecord record, string backingFieldName, string propertyName)
            where TEnum : struct, Enum
        {
            try
            {
                return ReadEnum<TEnum>(record, backingFieldName);
            }
            catch
            {
                return ReadEnum<TEnum>(record, propertyName);
            }
        }

        private static bool HasMember(ClassRecord record, string memberName)
        {
            // The match is exact and case-sensitive against the member names stored in the record.
            return record.MemberNames.Contains(memberName);
        }
    }
}
