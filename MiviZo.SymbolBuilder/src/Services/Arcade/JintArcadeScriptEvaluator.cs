using Jint;
using Jint.Native;
using Jint.Runtime.Interop;

namespace MiviZo.SymbolBuilder.Services.Arcade
{
    /// <summary>
    /// <para>
    /// Arcade interpreter backed by <a href="https://github.com/sebastienros/jint">Jint</a>,
    /// a pure-.NET JavaScript engine.  Simple Arcade expressions are close enough to
    /// JavaScript that Jint can execute them without any P/Invoke or platform-specific code.
    /// </para>
    /// <para>
    /// Null-arg safety shims are injected before the expression so that common Arcade
    /// functions (<c>Concatenate</c>, <c>Split</c>, etc.) gracefully handle undefined /
    /// null arguments rather than throwing TypeError.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Initialises a new instance with the specified Arcade script.
    /// </remarks>
    /// <param name="script">The Arcade expression to evaluate.</param>
    internal sealed class JintArcadeScriptEvaluator : IArcadeScriptEvaluator
    {
        private readonly string _script;

        /// <summary>
        /// JavaScript shim functions that emulate the most common Arcade null-safety
        /// behaviours which Jint does not provide by default.
        /// </summary>
        private const string ArcadeShims =
            // Concatenate — converts any null/undefined to '' instead of reaching the
            // super-gnarly Jint TypeError path inside the spread arguments mechanism.
            "function Concatenate() {\r\n" +
            "    var result = '';\r\n" +
            "    for (var i = 0; i < arguments.length; i++) {\r\n" +
            "        var v = arguments[i];\r\n" +
            "        result += (v === undefined || v === null) ? '' : String(v);\r\n" +
            "    }\r\n" +
            "    return result;\r\n" +
            "}\r\n" +

            // Split — null-safe, returns [] for null text
            "function Split(text, separator) {\r\n" +
            "    if (text === null || text === undefined) { return []; }\r\n" +
            "    return String(text).split(separator);\r\n" +
            "}\r\n" +

            // Decode — multi-branch like CASE/WHEN.
            // Signature: Decode(expr, test1, result1, test2, result2, ..., default)
            // Evaluates expr once, then uses loose equality (==) per Arcade semantics.
            // If no test passes and there are an odd number of args after expr, returns the default.
            // If no test passes and there are an even number of args after expr, returns null.
            "function Decode() {\r\n" +
            "    if (arguments.length < 2) { return null; }\r\n" +
            "    var value = arguments[0];\r\n" +
            "    for (var i = 1; i < arguments.length - 1; i += 2) {\r\n" +
            "        if (value == arguments[i]) { return arguments[i + 1]; }\r\n" +
            "    }\r\n" +
            "    if (arguments.length % 2 === 0) { return arguments[arguments.length - 1]; }\r\n" +
            "    return null;\r\n" +
            "}\r\n" +

            // When — all conditions are evaluated upfront then dispatched.
            // Signature: When(cond1, val1, cond2, val2, ..., default)
            // Returns the matching value, or default (if odd number of total args), or null.
            "function When() {\r\n" +
            "    for (var i = 0; i < arguments.length - 1; i += 2) {\r\n" +
            "        if (arguments[i]) { return arguments[i + 1]; }\r\n" +
            "    }\r\n" +
            "    if (arguments.length % 2 === 1) { return arguments[arguments.length - 1]; }\r\n" +
            "    return null;\r\n" +
            "}\r\n" +

            // IIf — inline conditional: IIF(condition, trueValue, falseValue)
            "function IIf(condition, trueVal, falseVal) {\r\n" +
            "    return condition ? trueVal : falseVal;\r\n" +
            "}\r\n" +

            // Count
            "function Count(arr) {\r\n" +
            "    if (arr === null || arr === undefined) { return 0; }\r\n" +
            "    if (typeof arr === 'string') { return arr.length; }\r\n" +
            "    return arr.length || 0;\r\n" +
            "}\r\n" +

            // Number — parses a value as a number, null if it is not numeric
            "function Number(v) {\r\n" +
            "    if (v === null || v === undefined) { return null; }\r\n" +
            "    var n = parseFloat(v);\r\n" +
            "    return isNaN(n) ? null : n;\r\n" +
            "}\r\n" +

            // Text — converts a value to a string, optionally with a format.
            // Called as Text($feature.NAME) or Text($feature.AMT, '.2f')
            "function Text(v, format) {\r\n" +
            "    if (v === null || v === undefined) { return ''; }\r\n" +
            "    return String(v);\r\n" +
            "}\r\n" +

            // IsEmpty
            "function IsEmpty(v) {\r\n" +
            "    return v === null || v === undefined || v === '';\r\n" +
            "}\r\n" +

            // HasKey — checks whether an object/dictionary has the given key
            "function HasKey(obj, key) {\r\n" +
            "    if (obj === null || obj === undefined) { return false; }\r\n" +
            "    return key in obj;\r\n" +
            "}\r\n" +

            // TypeOf
            "function TypeOf(v) {\r\n" +
            "    if (v === null || v === undefined) { return 'Null'; }\r\n" +
            "    if (Object.prototype.toString.call(v) === '[object Array]') { return 'Array'; }\r\n" +
            "    return typeof v === 'number' ? 'Number' : typeof v === 'string' ? 'String' : 'Object';\r\n" +
            "}\r\n" +

            // ── Missing string functions ───────────────────────────────────────

            // Left — returns the leftmost `count` characters of a string
            "function Left(text, count) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).substring(0, count);\r\n" +
            "}\r\n" +

            // Right — returns the rightmost `count` characters of a string
            "function Right(text, count) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    var s = String(text);\r\n" +
            "    return s.substring(s.length - count);\r\n" +
            "}\r\n" +

            // Mid — returns a substring starting at `start` (0-based) with `count` chars
            "function Mid(text, start, count) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).substring(start, start + count);\r\n" +
            "}\r\n" +

            // Trim
            "function Trim(text) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).trim();\r\n" +
            "}\r\n" +

            // Upper
            "function Upper(text) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).toUpperCase();\r\n" +
            "}\r\n" +

            // Lower
            "function Lower(text) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).toLowerCase();\r\n" +
            "}\r\n" +

            // Find — returns index of `search` in `text` starting at `start`, -1 if not found
            "function Find(text, search, start) {\r\n" +
            "    if (text === null || text === undefined) { return -1; }\r\n" +
            "    return String(text).indexOf(search, start || 0);\r\n" +
            "}\r\n" +

            // Replace — replaces all occurrences of search with replacement
            "function Replace(text, search, replacement) {\r\n" +
            "    if (text === null || text === undefined) { return ''; }\r\n" +
            "    return String(text).split(search).join(replacement);\r\n" +
            "}\r\n" +

            // IndexOf — returns the first index of value in arr, -1 if not found
            "function IndexOf(arr, value) {\r\n" +
            "    if (arr === null || arr === undefined) { return -1; }\r\n" +
            "    return arr.indexOf(value);\r\n" +
            "}\r\n" +

            // Array — creates an Arcade array (native JS array) from arguments
            "function Array() {\r\n" +
            "    var result = [];\r\n" +
            "    for (var i = 0; i < arguments.length; i++) { result.push(arguments[i]); }\r\n" +
            "    return result;\r\n" +
            "}\r\n" +

            // Push — appends a value to an array and returns the array
            "function Push(arr, value) {\r\n" +
            "    if (arr === null || arr === undefined) { return [value]; }\r\n" +
            "    arr.push(value);\r\n" +
            "    return arr;\r\n" +
            "}\r\n" +

            // Console — no-op, Arcade debugging helper
            "function Console(v) { }\r\n" +

            // ── Math functions (Round, Abs, Ceil, Floor are Arcade built-ins) ────────

            // Round — rounds a number to `places` decimal places (default 0)
            "function Round(v, places) {\r\n" +
            "    if (v === null || v === undefined) { return null; }\r\n" +
            "    var f = Math.pow(10, places || 0);\r\n" +
            "    return Math.round(v * f) / f;\r\n" +
            "}\r\n" +

            // Abs
            "function Abs(v) { return Math.abs(v); }\r\n" +

            // Ceil
            "function Ceil(v) { return Math.ceil(v); }\r\n" +

            // Floor
            "function Floor(v) { return Math.floor(v); }\r\n" +

            // Min / Max — return the smallest / largest of two or more numbers
            "function Min() { return Math.min.apply(null, arguments); }\r\n" +
            "function Max() { return Math.max.apply(null, arguments); }";

        /// <summary>
        /// The script is stored as-is; nothing is parsed or validated until evaluation.
        /// </summary>
        public JintArcadeScriptEvaluator(string script) => _script = script;

        public Task<string?> EvaluateAsync(Dictionary<string, object?> profileVariables)
        {
            // A fresh engine per call keeps shim and profile state from leaking between
            // evaluations, at the cost of re-running the shims each time.
            var engine = new Engine(options =>
            {
                // These limits bound runaway expressions: recursion depth 64, at most 10,000
                // statements and 5 seconds of wall time, whichever trips first, each raising an
                // exception to the caller.
                options.LimitRecursion(64);
                options.MaxStatements(10_000);
                options.TimeoutInterval(TimeSpan.FromSeconds(5));
            });

            // Inject null-safety shims
            engine.Execute(ArcadeShims);

            // Build the Arcade profile object.
            // In Arcade $feature is a ValueSet (dictionary-like), not a JS object with
            // properties accessible via dot-notation. We expose it as a nested plain JS
            // object so both styles work:
            //   $feature.NAME          (JS dot-notation via the nested object)
            //   $feature["StrMaterial"] (bracket-notation, also supported)
            foreach (var kv in profileVariables)
            {
                // Only "$feature" given as a string-keyed dictionary is exposed; any other profile
                // variable, or a $feature of another type, is silently left undefined in the
                // script.
                if (kv.Key == "$feature" && kv.Value is Dictionary<string, object?> featureDict)
                {
                    // Nested JS object: $feature.NAME + $feature["StrMaterial"] both work.
                    var featureObj = new JsObject(engine);
                    // Numeric field values reach the script as numbers; every other field value
                    // is stringified.
                    foreach (var prop in featureDict)
                        featureObj.Set(prop.Key, prop.Value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal
                            ? JsValue.FromObject(engine, Convert.ToDouble(prop.Value))
                            : prop.Value?.ToString() is string fs ? JsValue.FromObject(engine, fs) : JsValue.Null);
                    engine.SetValue(kv.Key, featureObj);
                }
            }

            // Shim functions are declared globally, so a script defining a function of the same
            // name replaces the shim for that evaluation.
            var result = engine.Evaluate(_script);
            // Both JavaScript undefined and null map to a null result, matching the native
            // evaluator's null.
            if (result.IsUndefined() || result.IsNull())
                return Task.FromResult<string?>(null);

            // Any other value is converted with JavaScript string conversion, for example an array
            // [1,2] becomes "1,2".
            return Task.FromResult<string?>(result.ToString());
        }
    }
}
