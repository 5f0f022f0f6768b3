/*
 * Pairs a category name with its numeric id; Equals compares only the id, so two definitions with
 * id 5 are equal whatever their names.
 */
namespace AlneNex.One.OneParameter.Model;

public class CategoryDefinition
{
    private string _name;
    private long _id;

    public CategoryDefinition(string name, long id)
    {
        _name = name;
        _id = id;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public long Id
    {
        get => _id;
        set => _id = value;
    }

    public override bool Equals(object obj)
    {
        if (obj is CategoryDefinition)
        {
            var compareTo = (CategoryDefinition)obj;
            return compareTo.Id == Id;
        }

        return false;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}
