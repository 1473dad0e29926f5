namespace Common;

/// <summary>
/// This class is an helper class that allows to track a list of items for changes.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
public class Cache<T> where T : IGetIdObject
{
    /// <summary>
    /// The date of the last retrieval, or null if no retrieval has been made yet.
    /// </summary>
    private DateTime? _lastGetDate;

    /// <summary>
    /// The tracked items.
    /// </summary>
    private List<T> _data;

    /// <summary>
    /// The search function which accepts the last date of before there was a search.
    /// </summary>
    private Func<DateTime?, List<T>> _getFunc;

    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="Cache{T}"/> class.
    /// </summary>
    /// <param name="getFunc"></param>
    public Cache(Func<DateTime?, List<T>> getFunc)
    {
        _lastGetDate = null;
        _data = new List<T>();
        _getFunc = getFunc;
    }

    #endregion

    /// <summary>
    /// Gets the current cached data.
    /// </summary>
    /// <returns></returns>
    public List<T> Get()
    {
        // The fetch gets the time of the previous fetch, null on the first call, so it can return
        // only what changed since then.
        var changes = _getFunc(_lastGetDate);
        _lastGetDate = DateTime.UtcNow;

        // Fetched items whose id is already cached replace the cached instance at its position;
        // the others are appended.
        var changesIds = _data.Select(x => x.GetId()).ToList();
        var updated = changes.Where(x => changesIds.Contains(x.GetId())).ToList();
        changes = changes.Where(x => !changesIds.Contains(x.GetId())).ToList();

        // A new list is built on each call, so lists returned by earlier calls are not changed.
        var tmpData = _data;
        _data = new List<T>();
        _data.AddRange(tmpData.Select(x => updated.Any(u => Equals(u.GetId(), x.GetId()))
            ? updated.Last(u => Equals(u.GetId(), x.GetId()))
            : x));
        _data.AddRange(changes);

        return _data;
    }

    /// <summary>
    /// Updates the current cached data.
    /// </summary>
    /// <param name="data"></param>
    public void UpdateCachedData(List<T> data)
    {
        // Replaces the list as given; the next Get appends to it and keeps the last fetch time.
        _data = data;
    }

}
