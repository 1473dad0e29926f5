namespace Common.Enums
{
	/// <summary>
	/// Differentiates the source from which to load certificate.
	/// </summary>
	public enum CertificateTypeEnum
	{
		/// <summary>
		/// The path.
		/// </summary>
		Path = 1,

		/// <summary>
		/// The store.
		/// </summary>
		Store,
	}
}
