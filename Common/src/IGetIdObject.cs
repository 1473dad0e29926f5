namespace Common;

/// <summary>
/// Object that provides its id.
/// </summary>
public interface IGetIdObject
{
	/// <summary>
	/// Gets the id of the object.
	/// </summary>
	/// <returns>Id.</returns>
	int GetId();
}
