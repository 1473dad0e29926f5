using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Datasets;
using DataLake.Abstractions.Status;
using DataLake.Abstractions.Storage;
using DataLake.Internal;
using Parquet.Serialization;

namespace Backend.Tests.DataLake;

public class DataLakeRulesTests
{
    private sealed class FakeProvider(string name, params string[] issues) : IDataLakeObjectStoreProvider
    {
        public string Name => name;
        public IReadOnlyDictionary<string, string> LastSettings { get; private set; }
        public DataLakeConfigurationValidation ValidateConfiguration() => new(issues);
        public DataLakeConfigurationValidation ValidateConfiguration(IReadOnlyDictionary<string, string> settings)
        {
            LastSettings = settings;
            return DataLakeConfigurationValidation.ForRequiredKeys(settings);
        }
        public IDataLakeObjectStore CreateStore() => throw new NotSupportedException();
        public IDataLakeObjectStore CreateStore(IReadOnlyDictionary<string, string> settings) => throw new NotSupportedException();
    }

    public sealed class Row
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime At { get; set; }
        public DateTime? Maybe { get; set; }
    }

    [Fact]
    public void Evaluate_configured_provider_is_ready_and_matched_case_insensitively()
    {
        var status = DataLakeStatusEvaluator.Evaluate(new DataLakeOptions { Enabled = true, Provider = "s3" }, [new FakeProvider("S3")]);

        Assert.Equal(DataLakeAvailability.Ready, status.Availability);
        Assert.Equal("S3", status.ProviderName);
    }

    [Fact]
    public void Evaluate_disabled_wins_over_invalid_configuration()
    {
        var options = new DataLakeOptions { Enabled = false, Provider = "missing", PathPrefix = "" };

        var status = DataLakeStatusEvaluator.Evaluate(options, []);

        Assert.Equal(DataLakeAvailability.Disabled, status.Availability);
        Assert.Empty(status.Issues);
    }

    [Fact]
    public void Evaluate_unknown_provider_is_not_configured()
    {
        var status = DataLakeStatusEvaluator.Evaluate(new DataLakeOptions { Enabled = true, Provider = "Azure" }, [new FakeProvider("S3")]);

        Assert.Equal(DataLakeAvailability.NotConfigured, status.Availability);
        Assert.Equal("Azure", status.ProviderName);
        Assert.Single(status.Issues);
    }

    [Fact]
    public void Evaluate_lists_option_and_provider_issues_together()
    {
        var options = new DataLakeOptions { Enabled = true, Provider = "S3", PathPrefix = " / " };

        var status = DataLakeStatusEvaluator.Evaluate(options, [new FakeProvider("S3", "'Bucket' is not set.")]);

        Assert.Equal(DataLakeAvailability.NotConfigured, status.Availability);
        Assert.Equal(["'DataLake:PathPrefix' is not set.", "'Bucket' is not set."], status.Issues);
    }

    [Fact]
    public void Evaluate_with_given_settings_validates_those_settings_not_the_registered_ones()
    {
        var provider = new FakeProvider("S3", "registered settings would fail");
        var settings = new Dictionary<string, string> { ["Bucket"] = "" };

        var status = DataLakeStatusEvaluator.Evaluate(new DataLakeOptions { Enabled = true }, settings, [provider]);

        Assert.Same(settings, provider.LastSettings);
        Assert.Equal(["'Bucket' is not set."], status.Issues);
    }

    [Fact]
    public void Normalize_converts_local_dates_to_utc_and_leaves_null()
    {
        var local = new DateTime(2024, 5, 1, 14, 0, 0, DateTimeKind.Local);
        var row = new Row { At = local, Maybe = null };

        var result = UtcDateTimeNormalizer.Normalize(row);

        Assert.Same(row, result);
        Assert.Equal(DateTimeKind.Utc, row.At.Kind);
        Assert.Equal(local.ToUniversalTime().Ticks, row.At.Ticks);
        Assert.Null(row.Maybe);
    }

    [Fact]
    public void NewFileKey_builds_hive_style_key_with_increasing_sequence()
    {
        var builder = new DataLakeObjectKeyBuilder("abcd1234");
        var siteId = Guid.Parse("11111111-2222-3333-4444-555555555555");
        var partition = DataLakePartitionKey.ForDay(siteId, new DateTime(2024, 5, 1, 23, 59, 0, DateTimeKind.Utc));
        var now = new DateTime(2024, 5, 2, 8, 30, 15, DateTimeKind.Utc);

        var first = builder.NewFileKey("mivizo", "missions", partition, now);
        var second = builder.NewFileKey("", "missions", partition, now);

        Assert.Equal("mivizo/missions/site=11111111-2222-3333-4444-555555555555/date=2024-05-01/part-20240502T083015Z-000001-abcd1234.parquet", first);
        Assert.Equal("missions/site=11111111-2222-3333-4444-555555555555/date=2024-05-01/part-20240502T083015Z-000002-abcd1234.parquet", second);
    }

    [Fact]
    public void Validate_reports_every_non_positive_global_flush_field()
    {
        var options = new DataLakeOptions { Flush = new DataLakeFlushOptions { IntervalInSeconds = 0, MaxWriteAttempts = -1 } };

        var validation = options.Validate();

        Assert.False(validation.IsValid);
        Assert.Equal(
            ["'DataLake:Flush:IntervalInSeconds' must be greater than 0.", "'DataLake:Flush:MaxWriteAttempts' must be greater than 0."],
            validation.Issues);
    }

    [Fact]
    public void GetFlushSettings_dataset_override_replaces_only_the_fields_it_sets()
    {
        var options = new DataLakeOptions
        {
            Datasets = { ["Missions"] = new DataLakeDatasetOptions { Flush = new DataLakeFlushOverrideOptions { IntervalInSeconds = 10, MaxRecordsPerFile = 5 } } }
        };

        var settings = options.GetFlushSettings("missions");

        Assert.Equal(new DataLakeFlushSettings(TimeSpan.FromSeconds(10), 5, 100_000, 3), settings);
        Assert.Equal(options.Flush.ToSettings(), options.GetFlushSettings("other"));
    }

    [Fact]
    public void IsDatasetEnabled_global_switch_and_dataset_switch_both_apply()
    {
        var options = new DataLakeOptions { Enabled = true, Datasets = { ["Off"] = new DataLakeDatasetOptions { Enabled = false } } };

        Assert.True(options.IsDatasetEnabled("Unlisted"));
        Assert.False(options.IsDatasetEnabled("off"));
        options.Enabled = false;
        Assert.False(options.IsDatasetEnabled("Unlisted"));
    }

    [Fact]
    public async Task SerializeAsync_writes_parquet_that_reads_back_from_position_zero()
    {
        var at = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
        IReadOnlyList<Row> rows = [new Row { Id = 1, Name = "a", At = at }, new Row { Id = 2, Name = "b", At = at, Maybe = at }];

        using var stream = await ParquetRecordSerializer.SerializeAsync(rows, CancellationToken.None);

        Assert.Equal(0, stream.Position);
        var read = (await ParquetSerializer.DeserializeAsync<Row>(stream)).Data;
        Assert.Equal([1, 2], read.Select(row => row.Id));
        Assert.Equal(["a", "b"], read.Select(row => row.Name));
        Assert.Equal(at, read[1].Maybe);
        Assert.Null(read[0].Maybe);
    }
}
