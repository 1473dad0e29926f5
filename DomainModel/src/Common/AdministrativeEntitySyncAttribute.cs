/*
 * Marker attribute with no members, meaningful only where other code checks for it.
 */
using System;

namespace DomainModel.Common
{
	public class AdministrativeEntitySyncAttribute : Attribute
	{
	}
}
