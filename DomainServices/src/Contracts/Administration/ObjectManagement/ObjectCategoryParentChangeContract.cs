/*
 * Pairs an object category id with NewObjectCategoryId for a parent change; the new id may be
 * null.
 */
using System;

namespace Contracts.Administration.ObjectManagement
{
    public class ObjectCategoryParentChangeContract
    {
        public Guid ObjectCategoryId { get; set; }
        public Guid? NewObjectCategoryId { get; set; }
    }
}
