using DomainModel.Common.Entities.Abstractions;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.General
{
    /// <summary>
    /// Entity which can be created only by Administrator(s).
    /// </summary>
    /// <remarks>This class must be allowed to change for specific people only! (Permission is set manualy in the structure of the software).</remarks>
    public abstract class AdministrativeEntityBase : SitedEntity
    {
        /// <summary>
        /// The private setter means outside code can assign the creator only through SetCreator.
        /// </summary>
        public AdministrativeEntityCreator Creator { get; private set; }

        /// <summary>
        /// The creator can be set only once. Later calls are ignored while a creator is already
        /// present, so the first creator stays. Passing null leaves the creator unset, so a later
        /// call can still set it.
        /// </summary>
        public void SetCreator(AdministrativeEntityCreator creator)
        {
            if (Creator is not null)
                return;

            Creator = creator;
        }

        /// <summary>
        /// Defines whether object is possible to be edited.
        /// </summary>
        /// <remarks>This has no meaning when <see cref="AdministrativeEntityBase"/> has no owner. 
        /// <para>(Situation when owner is deleted or relation and property is not filled in.)</para></remarks>
        public bool IsEditable { get; set; } = true;
    }
}
