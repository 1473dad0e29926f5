using Common.Enums;
using MiviZo.OfflineMapsServer.Enums;


namespace MiviZo.OfflineMapsServer.Enums
{
	/// <summary>
	/// Klasa pomocnicza dla <see cref="OfflineMapsServerProcessingStateEnum"/>
	/// </summary>
	public static class OfflineMapsServerProcessingStateEnumHelper
	{
		#region Metody


		/// <summary>
		/// Konwersja do <see cref="OfflineMapsServerFileStatusEnum"/>
		/// </summary>
		/// <param name="offlineMapsServerProcessingState"></param>
		/// <returns></returns>
		public static OfflineMapsServerFileStatusEnum ConvertToOfflineMapsServerFileStatusEnum(OfflineMapsServerProcessingStateEnum offlineMapsServerProcessingState)
		{
			// A retryable failure maps back to NotProcessed, so the next pass picks the file up again;
			// unknown states are also treated as NotProcessed.
			return offlineMapsServerProcessingState switch
			{
				OfflineMapsServerProcessingStateEnum.ProcessedSuccess => OfflineMapsServerFileStatusEnum.Processed,
				OfflineMapsServerProcessingStateEnum.ProcessedNotSuccessRetryPossible => OfflineMapsServerFileStatusEnum.NotProcessed,
				OfflineMapsServerProcessingStateEnum.ProcessedNotSuccesRetryNotPossible => OfflineMapsServerFileStatusEnum.ProcessingError,
				_ => OfflineMapsServerFileStatusEnum.NotProcessed,
			};
		} //ConvertToOfflineMapsServerFileStatusEnum

		#endregion Metody
	} //OfflineMapsServerProcessingStateEnumHelper
}
