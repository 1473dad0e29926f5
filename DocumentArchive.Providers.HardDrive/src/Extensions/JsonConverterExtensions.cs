/*
 * Lets System.Text.Json read and write dictionaries whose keys are not strings, such as
 * Dictionary<int, T> or IReadOnlyDictionary<Guid, T>, as plain JSON objects. A builder registers,
 * per key type, a parser from the property name to the key and an optional serializer back to a
 * string, and Build freezes both tables into a factory. The factory accepts a closed dictionary
 * type only when its open definition is one of six mapped types and its key type has a parser. It
 * then uses reflection to build and cache the matching converter. All converters share one reading
 * loop (property name, then value) and one writing loop.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Numerics;

namespace DocumentArchive.Providers.HardDrive.Extensions;

/// <summary>
/// Has no members of its own; it only holds the nested converter, factory and builder types.
/// </summary>
internal class JsonConverterExtensions
{
    /// <summary>
    /// Converter for Dictionary&lt;TKey, TValue&gt;; its static Read is also used by the
    /// IDictionary converter, so an IDictionary property is filled with a Dictionary.
    /// </summary>
    public class DictionaryJsonConverter<TKey, TValue> : JsonConverter<Dictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        /// <summary>
        /// Expects the reader on the first token of the value: a JSON null gives null and any token
        /// other than StartObject throws. Each pass reads one property name and its value, so
        /// {"1":"a","2":"b"} with int.Parse as the parser yields {1: "a", 2: "b"}.
        /// </summary>
        public static Dictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Converter<string, TKey> keyParser, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Dictionary must be JSON object.");
            }

            var dict = new Dictionary<TKey, TValue>();

            while (true)
            {
                if (!reader.Read())
                {
                    throw new JsonException("Incomplete JSON object");
                }

                // An empty object {} reaches EndObject on the first pass and returns an empty
                // dictionary.
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return dict;
                }

                // A name the parser rejects, such as "x" with int.Parse, makes the parser throw
                // here and ends the read.
                var key = keyParser(reader.GetString()!);
                // Moves onto the value token; Deserialize then consumes the whole value, nested
                // objects included, so the next Read lands on the next property name.
                if (!reader.Read())
                {
                    // Input that stops right after a property name leaves the loop and reaches the
                    // throw below.
                    break;
                }

                var value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                // Add throws on a repeated key, including distinct names that parse to the same
                // key, e.g. "1" and "01" with int.Parse.
                dict.Add(key, value!);
            }

            throw new JsonException("Incomplete JSON object");
        }

        public DictionaryJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        /// <summary>
        /// Ignores typeToConvert and reuses the static loop with the parser given at construction.
        /// </summary>
        public override Dictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Read(ref reader, keyParser, options);

        /// <summary>
        /// Writes null as JSON null, otherwise one property per entry in enumeration order, with
        /// the name from keySerializer and the value written with the same options.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, Dictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Maps open dictionary definitions to open converter definitions, closes the converter over
    /// the requested key and value types with Activator, and caches one converter per closed type.
    /// </summary>
    public sealed class DictionaryJsonConverterFactory : JsonConverterFactory
    {
        /// <summary>
        /// Holds the six open generic definitions that can be converted, taken from the keys of the
        /// mapping below.
        /// </summary>
        public static readonly ImmutableArray<Type> SupportedDictionaryTypes;
        private static readonly ImmutableDictionary<Type, Type> supportedConverterTypes;

        static DictionaryJsonConverterFactory()
        {
            var dict = new Dictionary<Type, Type>();

            var dictionaryInterface = typeof(IDictionary<,>);
            // Each entry pairs an open dictionary definition with the converter definition that
            // has the same two type parameters.
            dict[dictionaryInterface] = typeof(DictionaryInterfaceJsonConverter<,>);

            var readOnlyDictionary = typeof(IReadOnlyDictionary<,>);
            dict[readOnlyDictionary] = typeof(ReadOnlyDictionaryJsonConverter<,>);

            var dictionary = typeof(Dictionary<,>);
            dict[dictionary] = typeof(DictionaryJsonConverter<,>);

            var sortedDictionary = typeof(SortedDictionary<,>);
            dict[sortedDictionary] = typeof(SortedDictionaryJsonConverter<,>);

            var immutableDictionary = typeof(ImmutableDictionary<,>);
            dict[immutableDictionary] = typeof(ImmutableDictionaryJsonConverter<,>);

            var immutableSortedDictionary = typeof(ImmutableSortedDictionary<,>);
            dict[immutableSortedDictionary] = typeof(ImmutableSortedDictionaryJsonConverter<,>);

            // Keyed by open definition, so typeof(Dictionary<int,
            // string>).GetGenericTypeDefinition() finds the Dictionary<,> entry.
            supportedConverterTypes = dict.ToImmutableDictionary();
            SupportedDictionaryTypes = supportedConverterTypes.Keys.ToImmutableArray();

            // Creates the factory from a default Builder
            Default = new DictionaryJsonConverterFactoryBuilder().Build();
        }

        /// <summary>
        /// Parser values are Converter&lt;string, T&gt; and serializer values Converter&lt;T,
        /// string&gt;, keyed by typeof(T); they are stored as Delegate so Activator can pass them
        /// to a constructor chosen at run time.
        /// </summary>
        readonly ImmutableDictionary<Type, Delegate> parsers;
        readonly ImmutableDictionary<Type, Delegate> serializers;
        internal DictionaryJsonConverterFactory(ImmutableDictionary<Type, Delegate> parsers, ImmutableDictionary<Type, Delegate> serializers)
        {
            this.parsers = parsers;
            this.serializers = serializers;
            // Set here rather than in a field initializer because it refers to an instance method.
            valueFactory = CreateConverter;
        }

        public static readonly DictionaryJsonConverterFactory Default;
        /// <summary>
        /// Keyed by the closed dictionary type only, so a converter made for one options instance
        /// is returned for every other one; CreateConverter never reads the options.
        /// </summary>
        readonly ConcurrentDictionary<Type, JsonConverter> jsonConverterCache = [];

        // We store a reference to the delegate in a field, because if we pass a method group directly, it'll create delegate instance again and again
        readonly Func<Type, JsonConverter> valueFactory;

        /// <summary>
        /// Dictionary&lt;int, string&gt; is accepted; Dictionary&lt;string, int&gt; is not (the
        /// default builder has no string parser), so it stays with the built-in handling. The key
        /// type must match a registered parser exactly, so int? keys are not accepted by default.
        /// </summary>
        public override bool CanConvert(Type typeToConvert)
        {
            // Makes sure the generic type is supported, and we can parse the key type
            return typeToConvert.IsGenericType && supportedConverterTypes.ContainsKey(typeToConvert.GetGenericTypeDefinition())
                && parsers.ContainsKey(typeToConvert.GenericTypeArguments[0]);
        }

        /// <summary>
        /// GetOrAdd may run valueFactory more than once for one type when threads race, but only
        /// one result is stored and returned.
        /// </summary>
        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            return jsonConverterCache.GetOrAdd(typeToConvert, valueFactory);
        }

        // Used in reflection
        static Converter<T, string> MakeClassSerializer<T>() where T : class => item => item?.ToString() ?? string.Empty;

        // Used in reflection
        static Converter<T, string> MakeStructSerializer<T>() where T : struct => item => item.ToString() ?? string.Empty;

        /// <summary>
        /// Returns the registered serializer for the key type; otherwise it closes
        /// MakeStructSerializer or MakeClassSerializer over the key type and invokes it to get a
        /// ToString-based Converter&lt;TKey, string&gt;.
        /// </summary>
        Delegate GetKeySerializer(Type keyType)
        {
            if (!serializers.TryGetValue(keyType, out var serializer))
            {
                // This is the default, it "simply" calls ToString
                var makerMethodName = keyType.IsValueType ? nameof(MakeStructSerializer) : nameof(MakeClassSerializer);
                // Static plus NonPublic finds the two private static makers on this class.
                var serializerMaker = GetType().GetMethod(makerMethodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                var makerMethodInstance = serializerMaker?.MakeGenericMethod(keyType);
                var result = makerMethodInstance?.Invoke(null, null);

                if (result is null) throw new NullReferenceException("Failed to invoke serializer maker");

                return (Delegate)result;
            }

            return serializer;
        }

        /// <summary>
        /// Requires a parser for the key type, which CanConvert checks; without one the indexer
        /// throws KeyNotFoundException. For IReadOnlyDictionary&lt;Guid, string&gt; this builds
        /// ReadOnlyDictionaryJsonConverter&lt;Guid, string&gt; with Guid.Parse and the default
        /// ToString serializer.
        /// </summary>
        JsonConverter CreateConverter(Type typeToConvert)
        {
            var keyType = typeToConvert.GenericTypeArguments[0];

            var keyParser = parsers[keyType];

            var keySerializer = GetKeySerializer(keyType);

            var converterTypeDefinition = supportedConverterTypes[typeToConvert.GetGenericTypeDefinition()];

            // Activator picks the constructor by the runtime types of the two delegates, which
            // match because AddParser<T> stores a Converter<string, T> under typeof(T).
            var instance = Activator.CreateInstance(converterTypeDefinition.MakeGenericType(typeToConvert.GenericTypeArguments), keyParser, keySerializer);

            return instance is JsonConverter converter
                ? converter
                : throw new NullReferenceException("Failed to create converter");
        }
    }

    /// <summary>
    /// Mutable registry of key parsers and serializers per key type; Build copies it into a
    /// factory.
    /// </summary>
    public class DictionaryJsonConverterFactoryBuilder
    {
        readonly Dictionary<Type, Delegate> parsers = [];
        readonly Dictionary<Type, Delegate> serializers = [];
        public DictionaryJsonConverterFactoryBuilder()
        {
            // Registers parsers for twelve numeric key types and Guid; each method group binds to
            // the Parse(string) overload that fits Converter<string, T>. No serializers are
            // registered, so keys are written with ToString.
            AddParser(sbyte.Parse)
            .AddParser(short.Parse)
            .AddParser(int.Parse)
            .AddParser(long.Parse)
            .AddParser(byte.Parse)
            .AddParser(ushort.Parse)
            .AddParser(uint.Parse)
            .AddParser(ulong.Parse)
            .AddParser(BigInteger.Parse)
            .AddParser(float.Parse)
            .AddParser(double.Parse)
            .AddParser(decimal.Parse)
            .AddParser(Guid.Parse);
        }

        public DictionaryJsonConverterFactoryBuilder AddParser<T>(Converter<string, T> parser)
        {
            // Dictionary.Add throws when the type already has a parser, and every builder starts
            // with the defaults, so AddParser<int> always throws; SetParser replaces one instead.
            parsers.Add(typeof(T), parser);

            return this;
        }

        public DictionaryJsonConverterFactoryBuilder AddSerializer<T>(Converter<T, string> serializer)
        {
            serializers.Add(typeof(T), serializer);

            return this;
        }

        /// <summary>
        /// The parser is added before the serializer, so if AddSerializer throws on a duplicate,
        /// the new parser stays registered.
        /// </summary>
        public DictionaryJsonConverterFactoryBuilder Add<T>(Converter<string, T> parser, Converter<T, string> serializer)
            => AddParser(parser).AddSerializer(serializer);

        public DictionaryJsonConverterFactoryBuilder SetParser<T>(Converter<string, T> parser)
        {
            // The indexer inserts or overwrites, so this works whether or not the type was
            // registered before.
            parsers[typeof(T)] = parser;

            return this;
        }

        public DictionaryJsonConverterFactoryBuilder SetSerializer<T>(Converter<T, string> serializer)
        {
            serializers[typeof(T)] = serializer;

            return this;
        }

        public DictionaryJsonConverterFactoryBuilder Set<T>(Converter<string, T> parser, Converter<T, string> serializer)
            => SetParser(parser).SetSerializer(serializer);

        /// <summary>
        /// Snapshots both tables, so later changes to the builder do not affect a factory already
        /// built; each factory has its own converter cache.
        /// </summary>
        public DictionaryJsonConverterFactory Build() => new(parsers.ToImmutableDictionary(), serializers.ToImmutableDictionary());
    }

    /// <summary>
    /// Converter for IDictionary&lt;TKey, TValue&gt;; values it reads are Dictionary instances
    /// produced by the shared static Read.
    /// </summary>
    public class DictionaryInterfaceJsonConverter<TKey, TValue> : JsonConverter<IDictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        public DictionaryInterfaceJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        public override IDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => DictionaryJsonConverter<TKey, TValue>.Read(ref reader, keyParser, options);

        public override void Write(Utf8JsonWriter writer, IDictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Converter for ImmutableDictionary; its static Read collects entries in a builder and freezes
    /// it once EndObject is reached, and the IReadOnlyDictionary converter reuses it.
    /// </summary>
    public class ImmutableDictionaryJsonConverter<TKey, TValue> : JsonConverter<ImmutableDictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        public static ImmutableDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Converter<string, TKey> keyParser, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Dictionary must be JSON object.");
            }

            var dict = ImmutableDictionary.CreateBuilder<TKey, TValue>();

            while (true)
            {
                if (!reader.Read())
                {
                    throw new JsonException("Incomplete JSON object");
                }

                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return dict.ToImmutable();
                }

                var key = keyParser(reader.GetString()!);
                if (!reader.Read())
                {
                    break;
                }

                var value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                // The builder's Add also throws on a repeated key, so duplicate names fail here as
                // in the Dictionary path.
                dict.Add(key, value!);
            }

            throw new JsonException("Incomplete JSON object");
        }

        public ImmutableDictionaryJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        public override ImmutableDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Read(ref reader, keyParser, options);

        public override void Write(Utf8JsonWriter writer, ImmutableDictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Converter for ImmutableSortedDictionary; the read loop matches the others, with entries held
    /// in key order.
    /// </summary>
    public class ImmutableSortedDictionaryJsonConverter<TKey, TValue> : JsonConverter<ImmutableSortedDictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        public ImmutableSortedDictionaryJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        public override ImmutableSortedDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Dictionary must be JSON object.");
            }

            // Uses the default comparer of TKey, so written JSON lists keys in ascending key
            // order.
            var dict = ImmutableSortedDictionary.CreateBuilder<TKey, TValue>();

            while (true)
            {
                if (!reader.Read())
                {
                    throw new JsonException("Incomplete JSON object");
                }

                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return dict.ToImmutable();
                }

                var key = keyParser(reader.GetString()!);
                if (!reader.Read())
                {
                    break;
                }

                var value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                dict.Add(key, value!);
            }

            throw new JsonException("Incomplete JSON object");
        }

        public override void Write(Utf8JsonWriter writer, ImmutableSortedDictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Converter for SortedDictionary; enumeration and writing follow key order, so int keys 10 and
    /// 2 are written as "2" then "10".
    /// </summary>
    public class SortedDictionaryJsonConverter<TKey, TValue> : JsonConverter<SortedDictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        public SortedDictionaryJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        public override SortedDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Dictionary must be JSON object.");
            }

            var dict = new SortedDictionary<TKey, TValue>();

            while (true)
            {
                if (!reader.Read())
                {
                    throw new JsonException("Incomplete JSON object");
                }

                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return dict;
                }

                var key = keyParser(reader.GetString()!);
                if (!reader.Read())
                {
                    break;
                }

                var value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                dict.Add(key, value!);
            }

            throw new JsonException("Incomplete JSON object");
        }

        public override void Write(Utf8JsonWriter writer, SortedDictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Converter for IReadOnlyDictionary; reading goes through the ImmutableDictionary loop, so the
    /// returned instance is an ImmutableDictionary.
    /// </summary>
    public class ReadOnlyDictionaryJsonConverter<TKey, TValue> : JsonConverter<IReadOnlyDictionary<TKey, TValue>> where TKey : notnull
    {
        private readonly Converter<string, TKey> keyParser;
        private readonly Converter<TKey, string> keySerializer;

        public ReadOnlyDictionaryJsonConverter(Converter<string, TKey> keyParser, Converter<TKey, string> keySerializer)
        {
            this.keyParser = keyParser;
            this.keySerializer = keySerializer;
        }

        public override IReadOnlyDictionary<TKey, TValue>? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => ImmutableDictionaryJsonConverter<TKey, TValue>.Read(ref reader, keyParser, options);

        public override void Write(Utf8JsonWriter writer, IReadOnlyDictionary<TKey, TValue>? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            foreach (var item in value)
            {
                writer.WritePropertyName(keySerializer(item.Key));
                JsonSerializer.Serialize(writer, item.Value, options);
            }

            writer.WriteEndObject();
        }
    }
}
