namespace Common;

/// <summary>
/// Result that carries the database row version.
/// </summary>
public interface IResultWithDbRowVersion
{
	/// <summary>
	/// Gets the database row version.
	/// </summary>
	/// <returns>Row version.</returns>
	byte[] GetDbRowVersion();
}
