using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Synchronization;
using DomainServices.Services.Synchronization.Creators;

namespace Backend.Tests.DomainServicesRules;

[Collection(nameof(DomainServicesDatabaseFixture))]
public class RadioChannelSynchronizationEventCreatorTests(DomainServicesDatabaseFixture fixture)
{
    [Fact]
    public async Task Creator_emits_one_edit_event_per_stored_radio_channel_with_its_key_site_and_form()
    {
        using var signIn = fixture.SignIn();
        using var provider = fixture.CreateContextProvider();
        var repository = fixture.Repository<RadioChannel>(provider);
        var name = "Channel " + Guid.NewGuid().ToString("N");
        var id = await repository.AddAsync(new RadioChannel { Name = name, GroupName = "North", Type = RadioChannelTypeEnum.TMO });

        var events = await new RadioChannelSynchronizationEventCreator(repository).CreateEvents(null);

        var syncEvent = Assert.Single(events, e => e.Key == id);
        Assert.Equal(SynchronizationEventType.RadioChannel_Edit, syncEvent.EventType);
        Assert.Equal(SynchronizationEventCategory.RadioChannel, syncEvent.EventCategory);
        Assert.Equal(fixture.SiteId, syncEvent.SiteId);
        Assert.Equal(typeof(BaseSynchronizationCreateContract<RadioChannelFormInputContract>).FullName, syncEvent.ContractType);
        Assert.Contains(name, syncEvent.ContractJson);
        Assert.Contains("North", syncEvent.ContractJson);
    }

    [Fact]
    public async Task Creator_with_a_start_date_emits_only_channels_created_after_it()
    {
        using var signIn = fixture.SignIn();
        using var provider = fixture.CreateContextProvider();
        var repository = fixture.Repository<RadioChannel>(provider);
        var start = DateTime.UtcNow;
        var olderId = await repository.AddAsync(new RadioChannel { Name = "Older", DateCreated = start.AddDays(-1) });
        var newerId = await repository.AddAsync(new RadioChannel { Name = "Newer", DateCreated = start.AddMinutes(1) });

        var keys = (await new RadioChannelSynchronizationEventCreator(repository).CreateEvents(start)).Select(e => e.Key).ToList();

        Assert.Contains(newerId, keys);
        Assert.DoesNotContain(olderId, keys);
    }
}
