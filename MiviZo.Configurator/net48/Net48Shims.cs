// What .NET Framework 4.8 (and ASP.NET Core 2.x, the last HTTP abstractions for it) lacks from newer
// .NET and the linked files call: the same members, written over what net48 has, as C# 14 extension
// members, so the calling code stays as it is. Compiled into the net48 configurator only.
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Primitives;

namespace System.Runtime.Versioning
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute(string platformName) : Attribute
    {
        public string PlatformName { get; } = platformName;
    }
}

internal static class Net48Shims
{
    extension(ArgumentNullException)
    {
        public static void ThrowIfNull(object argument, string paramName = null)
        {
            if (argument is null)
                throw new ArgumentNullException(paramName);
        }
    }

    extension(Enum)
    {
        public static TEnum[] GetValues<TEnum>() where TEnum : struct, Enum => (TEnum[])Enum.GetValues(typeof(TEnum));
    }

    extension(RandomNumberGenerator)
    {
        public static byte[] GetBytes(int count)
        {
            var bytes = new byte[count];
            using var generator = RandomNumberGenerator.Create();
            generator.GetBytes(bytes);
            return bytes;
        }
    }

    extension(SHA256)
    {
        public static byte[] HashData(byte[] source)
        {
            using var sha256 = SHA256.Create();
            return sha256.ComputeHash(source);
        }
    }

    extension(Rfc2898DeriveBytes)
    {
        public static byte[] Pbkdf2(byte[] password, byte[] salt, int iterations, HashAlgorithmName hashAlgorithm, int outputLength)
        {
            using var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations, hashAlgorithm);
            return pbkdf2.GetBytes(outputLength);
        }
    }

    extension(Environment)
    {
        public static int ProcessId => Process.GetCurrentProcess().Id;
    }

    extension(File)
    {
        public static Task WriteAllTextAsync(string path, string contents, Encoding encoding) =>
            Task.Run(() => File.WriteAllText(path, contents, encoding));
    }

    extension(string)
    {
        public static string Join(char separator, params string[] value) => string.Join(separator.ToString(), value);
    }

    extension(string text)
    {
        public string[] Split(char separator, StringSplitOptions options) => text.Split(new[] { separator }, options);
    }

    extension<TKey, TValue>(IReadOnlyDictionary<TKey, TValue> dictionary)
    {
        public TValue GetValueOrDefault(TKey key) => dictionary.GetValueOrDefault(key, default);

        public TValue GetValueOrDefault(TKey key, TValue defaultValue) =>
            dictionary.TryGetValue(key, out TValue value) ? value : defaultValue;
    }

    public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
    {
        key = pair.Key;
        value = pair.Value;
    }

    extension(Process process)
    {
        public Task WaitForExitAsync() => Task.Run(process.WaitForExit);
    }

    extension(HttpRequest request)
    {
        public RouteValueDictionary RouteValues => request.HttpContext.GetRouteData()?.Values ?? new RouteValueDictionary();
    }

    extension(IHeaderDictionary headers)
    {
        public StringValues Origin => headers["Origin"];

        public StringValues UserAgent => headers["User-Agent"];
    }
}
