using System.Linq.Expressions;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Templates;
using DomainServices.Services.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using MockQueryable;
using Moq;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// Cloning a mission's organogram parts into a template; the repository answers from in-memory rows.
/// </summary>
public class OrganogramTemplateCloningTests
{
    [Fact]
    public async Task Mission_contact_without_an_area_does_not_stop_the_clone_of_the_contacts()
    {
        var source = Guid.NewGuid();
        var contacts = new Mock<IRepository<EnforcementContact>>();
        contacts.Setup(r => r.GetMany(It.IsAny<Expression<Func<EnforcementContact, bool>>>()))
            .Returns(new List<EnforcementContact> { new() { Id = Guid.NewGuid(), MissionId = source, Name = "Hotline", Type = EnforcementContactTypeEnum.Contact } }.BuildMock());
        var cloned = new ClonedEntityDto { ClonedMission = new ClonedEntityInfo(source, Guid.NewGuid()) };

        await new EnforcementContactsTemplateSubservice(contacts.Object).DoCloning(cloned, CloneTypeEnum.Template);

        Assert.Empty(cloned.EnforcementContactContracts);
    }
}
