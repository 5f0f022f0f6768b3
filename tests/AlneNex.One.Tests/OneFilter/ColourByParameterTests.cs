using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter.VisualizeFeature;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Visualize tab: colour by parameter groups the elements of a type by their distinct values; a
// type parameter is read from the element type, so all its elements share one group.
[Collection(RevitSession.Name)]
public class ColourByParameterTests
{
    [Fact]
    public void Elements_are_grouped_by_distinct_instance_values_and_by_their_type_value()
    {
        var doc = new Document("Project1");
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var type = doc.Add(new WallType { Name = "Generic 200", Category = walls });
        type.AddParameter(new Parameter("Fire Rating", StorageType.String, "EI60"));
        Element Wall(string mark)
        {
            var wall = doc.Add(new Element { Name = mark, Category = walls, TypeId = type.Id });
            wall.AddParameter(new Parameter("Comments", StorageType.String, mark));
            return wall;
        }
        var elements = new List<Element> { Wall("A"), Wall("A"), Wall("B") };
        var byType = new KeyValuePair<ElementId, List<Element>>(type.Id, elements);

        var byInstance = new Dictionary<CollectionKey, List<Element>>();
        VisualizeControlViewModel.GroupElementsByValue(byInstance, byType, type, elements[0].LookupParameter("Comments").Definition, ParameterEnum.Instance);
        var byTypeValue = new Dictionary<CollectionKey, List<Element>>();
        VisualizeControlViewModel.GroupElementsByValue(byTypeValue, byType, type, type.LookupParameter("Fire Rating").Definition, ParameterEnum.Type);

        Assert.Equal(new[] { ("A", 2), ("B", 1) }, byInstance.Select(g => (g.Key.ParameterValue, g.Value.Count)).OrderBy(g => g.ParameterValue));
        Assert.Equal(("EI60", 3), byTypeValue.Select(g => (g.Key.ParameterValue, g.Value.Count)).Single());
    }
}
