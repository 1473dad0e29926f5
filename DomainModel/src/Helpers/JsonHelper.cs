/*
 * Supplies a Json.NET contract resolver that keeps camel-case names but serializes every instance
 * property and field, public or not, and lets each one be read and written.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DomainModel.Helpers
{
    public class JsonHelper
    {
        public class MyContractResolver : CamelCasePropertyNamesContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var result = new List<JsonProperty>();
                // Properties are listed before fields; static members are skipped because only
                // Instance is requested.
                result.AddRange(type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                    .Select(p => base.CreateProperty(p, memberSerialization))
                    .Union(type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                        .Select(f => base.CreateProperty(f, memberSerialization))).ToList());
                // Forcing Writable and Readable overrides the visibility checks the base made, so
                // private members are read and set as well.
                result.ForEach(p => { p.Writable = true; p.Readable = true; });
                return result;
            }
        }
    }
}
