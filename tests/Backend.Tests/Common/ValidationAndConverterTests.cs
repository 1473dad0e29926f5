using System.Text.Json;
using Common;
using Common.Attributes.Validation;
using Common.JsonConverters;

namespace Backend.Tests.CommonParts;

public class ValidationAndConverterTests
{
    [Fact]
    public void Translated_required_rejects_empty_guid_and_null_and_reports_a_translation_key()
    {
        var attribute = new TranslatedRequiredAttribute();

        Assert.False(attribute.IsValid(Guid.Empty));
        Assert.False(attribute.IsValid(null));
        Assert.True(attribute.IsValid(Guid.NewGuid()));

        var message = attribute.FormatErrorMessage("Name");
        Assert.Contains("RequiredAttributeValidationError", message);
        Assert.Contains("\"name\": \"Name\"", message);
    }

    [Fact]
    public void Time_span_converter_writes_and_reads_the_invariant_text_form()
    {
        var options = new JsonSerializerOptions();
        options.Converters.Add(new TimeSpanJsonConverter());

        var json = JsonSerializer.Serialize(new TimeSpan(1, 2, 3), options);

        Assert.Equal("\"01:02:03\"", json);
        Assert.Equal(new TimeSpan(1, 2, 3), JsonSerializer.Deserialize<TimeSpan>(json, options));
    }

    [Fact]
    public void Trimming_converter_trims_strings_and_keeps_null()
    {
        var settings = new Newtonsoft.Json.JsonSerializerSettings { Converters = { new TrimmingConverter() } };

        Assert.Equal("abc", Newtonsoft.Json.JsonConvert.DeserializeObject<string>("\"  abc \"", settings));
        Assert.Null(Newtonsoft.Json.JsonConvert.DeserializeObject<string>("null", settings));
        Assert.Equal("\"x\"", Newtonsoft.Json.JsonConvert.SerializeObject(" x ", settings));
    }

    [Fact]
    public void Url_helper_checks_for_protocol_case_insensitively()
    {
        Assert.True(UrlHelper.IsUrlHttps("HTTPS://host"));
        Assert.False(UrlHelper.IsUrlHttps("http://host"));
        Assert.True(UrlHelper.HasProtocolDefined("http://host"));
        Assert.False(UrlHelper.HasProtocolDefined("host/path"));
        Assert.False(UrlHelper.HasProtocolDefined(null));
    }

    [Fact]
    public void Xml_helper_returns_defaults_for_bad_xml_missing_nodes_and_unconvertible_values()
    {
        Assert.Null(XmlDocumentHelper.LoadXml("<broken"));

        var xml = XmlDocumentHelper.LoadXml("<root><count>5</count><day>Monday</day><bad>x</bad></root>");

        Assert.Equal(5, xml.GetNodeValue("/root/count", 0));
        Assert.Equal(7, xml.GetNodeValue("/root/missing", 7));
        Assert.Equal(DayOfWeek.Monday, xml.GetEnum<DayOfWeek>("/root/day"));
        Assert.Null(xml.GetEnum<DayOfWeek>("/root/bad"));
        Assert.Equal("<count>5</count>", xml.GetNodeOuterXml("/root/count"));
    }
}
