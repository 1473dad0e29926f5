/*
 * Base response with a success flag and an error message; the defaults mean success with no
 * message, and derived contracts pass their arguments straight through.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Responses
{
    public class OfflineMapsServerSimpleResponseContract
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }

        public OfflineMapsServerSimpleResponseContract(bool isSuccess = true,
            string errorMessage = null)
        {
            IsSuccess = isSuccess;
            ErrorMessage = errorMessage;
        }
    }
}
