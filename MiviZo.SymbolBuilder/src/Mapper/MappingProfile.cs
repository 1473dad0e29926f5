/*
 * Configures AutoMapper between SymbolDefinition entities and their contracts in both directions.
 */
using AutoMapper;
using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;

namespace MiviZo.SymbolBuilder.Mapper
{
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<SymbolDefinition, SymbolDefinitionContract>()
                .ForMember(n => n.DateModified, opt => opt.Ignore())
                .ForMember(n => n.DateCreated, opt => opt.Ignore())
                .ForMember(n => n.IsDeactivated, opt => opt.MapFrom(src => src.DeleteDate != null))
                .ReverseMap();
        }
    }
}
