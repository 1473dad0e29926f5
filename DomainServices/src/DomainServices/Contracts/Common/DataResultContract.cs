/*
 * Operation result that also carries a payload of type T.
 */
namespace DomainServices.Contracts.Common
{
    public class DataResultContract<T> : OperationResultContract
    {
        public T Data { get; set; }
    }
}
