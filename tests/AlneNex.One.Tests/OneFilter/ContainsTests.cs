using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Contains tab: the elements of the chosen categories inside each room, per kind of element.
public class ContainsTests
{
    [Fact]
    public void A_room_lists_the_chosen_elements_inside_it_by_type_and_an_element_in_two_rooms_has_both()
    {
        var doc = new Document("Project1");
        var furniture = Category.GetCategory(doc, BuiltInCategory.OST_GenericModel);
        var chairType = doc.Add(new FamilySymbol { Name = "Chair", FamilyName = "Seating", Category = furniture });
        var deskType = doc.Add(new FamilySymbol { Name = "Desk", FamilyName = "Tables", Category = furniture });
        Room Room(string name, double x) => doc.Add(new Room { Name = name, Category = Category.GetCategory(doc, BuiltInCategory.OST_Rooms), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x, 0, 0), Max = new XYZ(x + 10, 10, 10) } });
        Element Item(ElementType type, Category category, double x) => doc.Add(new Element { Name = type?.Name ?? "Wall", Category = category, TypeId = type?.Id ?? ElementId.InvalidElementId, Location = new LocationPoint(new XYZ(x, 5, 0)) });
        var office = Room("Office", 0);
        var store = Room("Store", 10);
        var chair = Item(chairType, furniture, 5);
        var desk = Item(deskType, furniture, 10);
        Item(chairType, furniture, 30);
        Item(null, Category.GetCategory(doc, BuiltInCategory.OST_Walls), 5);
        var chosen = new List<long> { furniture.Id.Value };

        FilterCaches.Initialize();
        var inOffice = FilterCaches.GetElementsByCoordinateFilterExtended(doc, office, chosen, new List<View>(), null).Values.ToList();
        var inStore = FilterCaches.GetElementsByCoordinateFilterExtended(doc, store, chosen, new List<View>(), null).Values.ToList();

        Assert.Equal(new[] { "Chair 1", "Desk 1" }, inOffice.Select(c => $"{c.TypeName} {c.InstanceCount}").OrderBy(s => s));
        Assert.Equal(new[] { "Desk" }, inStore.Select(c => c.TypeName));
        Assert.True(FilterCaches.ContainedElements[desk.Id.Value].IsMultipleSource);
        Assert.True(FilterCaches.ContainedElements[chair.Id.Value].IsSingleSource);
    }
}
