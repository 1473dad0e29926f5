/*
 * Flags that choose which parts of a mission are cloned, plus an optional time offset and a clone
 * type fixed at construction. Two static presets cover template cloning. Every flag left unset is
 * false, and Offset is null.
 */
using System;
using Common.Enums;

namespace DomainServices.Dto.Templates
{
	public class CloneConfigurationDto
	{
		public CloneTypeEnum CloneType { get; private set; }
		public bool CloneMessageNumbers { get; set; }
		public bool CloneMessages { get; set; }
		public bool CloneOrganogramItems { get; set; }
		public bool CloneDamages { get; set; }
		public bool CloneEnforcementTasks { get; set; }
		public bool CloneEnforcementContacts { get; set; }
		public bool CloneResources { get; set; }
		public bool CloneResourceHistory { get; set; }
		public bool CloneOrganogramHistory { get; set; }
		public bool CloneVictims { get; set; }
		public bool CloneMaps { get; set; }
		public bool CloneCheckList { get; set; }
		public bool CloneMissionShareConfiguration { get; set; }
		public bool CloneCrmShifts { get; set; }

		public TimeSpan? Offset { get; set; }

		/// <summary>
		/// CloneType has a private setter and is set only here, so it cannot change after
		/// construction.
		/// </summary>
		public CloneConfigurationDto(CloneTypeEnum cloneType)
		{
			this.CloneType = cloneType;
		}

		/// <summary>
		/// Template preset with seven flags set: damages, enforcement contacts, enforcement tasks,
		/// maps, organogram items, resources and CRM shifts. It is one shared mutable instance, so
		/// setting a flag on it changes it for every later user.
		/// </summary>
		public static CloneConfigurationDto MissionTemplateCloneConfiguration = new CloneConfigurationDto(CloneTypeEnum.Template) { CloneDamages = true, 
																																	 CloneEnforcementContacts = true,
																																	 CloneEnforcementTasks = true,
																																	 CloneMaps = true,
																																	 CloneOrganogramItems = true,
																																	 CloneResources = true,
																																	 CloneCrmShifts = true,
																																   };

		/// <summary>
		/// Same as the mission preset without maps and resources, which leaves five flags set.
		/// </summary>
		public static CloneConfigurationDto OrganogramTemplateCloneConfiguration = new CloneConfigurationDto(CloneTypeEnum.Template) { CloneDamages = true,
																																	 CloneEnforcementContacts = true,
																																	 CloneEnforcementTasks = true,
																																	 CloneOrganogramItems = true,
																																	 CloneCrmShifts = true
																																   };
	}
}
