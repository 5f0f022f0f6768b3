/*
 * A name with the id it stands for (written from the Contains control, which pairs category names
 * with their ids).
 */
namespace AlneNex.One.OneFilter.ContainsFeature.Models
{
    public class NameIdPair<TName, TId>
    {
        public NameIdPair(TName name, TId id)
        {
            Name = name;
            Id = id;
        }

        public TName Name { get; set; }

        public TId Id { get; set; }

        public override string ToString() => Name?.ToString() ?? string.Empty;
    }
}
