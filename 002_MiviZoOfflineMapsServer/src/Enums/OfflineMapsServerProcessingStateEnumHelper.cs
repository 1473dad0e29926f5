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
			// A retryable failure maps back to Uploaded, so the next pass picks the file up again;
			// unknown states are also treated as Uploaded.
			return offlineMapsServerProcessingState switch
			{
				OfflineMapsServerProcessingStateEnum.ProcessedSuccess => OfflineMapsServerFileStatusEnum.ProcessedSuccess,
				OfflineMapsServerProcessingStateEnum.ProcessedNotSuccessRetryPossible => OfflineMapsServerFileStatusEnum.Uploaded,
				OfflineMapsServerProcessingStateEnum.ProcessedNotSuccesRetryNotPossible => OfflineMapsServerFileStatusEnum.ProcessedNotSuccessRetryNotPossible,
				_ => OfflineMapsServerFileStatusEnum.Uploaded,
			};
		} //ConvertToOfflineMapsServerFileStatusEnum

		#endregion Metody
	} //OfflineMapsServerProcessingStateEnumHelper
}
