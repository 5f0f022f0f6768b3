/*
 * Pairs a name with its sort position and parent names; a null parent becomes empty, and Empty
 * uses order -1.
 */
namespace BrowserSupport;

internal struct OrderedName
{
  public OrderedName() : this(string.Empty, -1, string.Empty)
  {
  }

  public OrderedName(string name, int order, string? parentName)
  {
    Name = name;
    Order = order;
    ParentNames = parentName ?? string.Empty;
  }

  public int Order { readonly get; set; }
  public string Name { readonly get; set; }
  public string ParentNames { readonly get; set; }

  public static OrderedName Empty => new(string.Empty, -1, string.Empty);
}
