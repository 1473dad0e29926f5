using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.EntitiesConfiguration
{
    /// <summary>
    /// Compares collections by their items in order, so that in-place edits of a converted
    /// collection property are detected.
    /// </summary>
    public class CollectionValueComparer<T> : ValueComparer<ICollection<T>>
    {
        public CollectionValueComparer()
            : base(
                (left, right) => left == null ? right == null : right != null && left.SequenceEqual(right),
                values => values == null ? 0 : values.Aggregate(0, (hash, value) => HashCode.Combine(hash, value)),
                values => values == null ? null : values.ToList())
        {
        }
    }
}
