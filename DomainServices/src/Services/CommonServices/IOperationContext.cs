/*
 * Records entity snapshots within an operation: initial states of existing entities, retrievable
 * by id, and of inserted entities, retrievable as a list by type.
 */
using System;
using System.Collections.Generic;
using DomainModel.Common.Entities.Interfaces;

namespace Services.CommonServices
{
	public interface IOperationContext
    {
		void StoreInitialStateOfAlreadyExistingEntity(ICloneableEntity entity);
		void StoreInitialStateOfAlreadyExistingEntity(IEnumerable<ICloneableEntity> entities);

	    void StoreInitialStateOfInsertedEntity(ICloneableEntity entity);

		ICloneableEntity GetInitialStateOfAlreadyExistingEntity(Guid id);

        List<T> GetInitialStateOfInsertedEntity<T>() where T : class;
    }
}
