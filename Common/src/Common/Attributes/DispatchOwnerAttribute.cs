/*
 * Attaches a dispatch status id to any target; repeats are allowed, so one target may carry
 * several ids.
 */
using System;

namespace Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class DispatchOwnerAttribute : Attribute
    {
        public int DispatchStatusId { get; set; }
        public DispatchOwnerAttribute(int dispatchStatusId)
        {
            DispatchStatusId = dispatchStatusId;
        }
    }
}
