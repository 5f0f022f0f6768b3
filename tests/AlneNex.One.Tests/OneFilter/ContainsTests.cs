using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Support;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Contains tab: the elements of the chosen categories inside each room, per kind of element, and Set Value,
// which writes each contained element's room value into the chosen parameter. One class: both use FilterCaches.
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

    [Fact]
    public void Set_value_writes_the_room_value_and_joins_the_values_of_an_element_in_two_rooms()
    {
        var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        var doc = new Document("Project1");
        var furniture = Category.GetCategory(doc, BuiltInCategory.OST_GenericModel);
        var chairType = doc.Add(new FamilySymbol { Name = "Chair", FamilyName = "Seating", Category = furniture });
        Room Room(string name, double x) => doc.Add(new Room { Name = name, Category = Category.GetCategory(doc, BuiltInCategory.OST_Rooms), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x, 0, 0), Max = new XYZ(x + 10, 10, 10) } });
        Element Chair(double x)
        {
            var chair = doc.Add(new Element { Name = "Chair", Category = furniture, TypeId = chairType.Id, Location = new LocationPoint(new XYZ(x, 5, 0)) });
            chair.AddParameter(new Parameter("Comments", StorageType.String, ""));
            return chair;
        }
        var office = Room("Office", 0);
        var store = Room("Store", 10);
        var inOffice = Chair(5);
        var onTheWall = Chair(10);
        uiApp.OpenDocument(doc);

        FilterCaches.Initialize();
        var containers = new[] { office, store }
            .SelectMany(room => FilterCaches.GetElementsByCoordinateFilterExtended(doc, room, new List<long> { furniture.Id.Value }, new List<View>(), null).Values)
            .ToList();
        containers.ForEach(c => c.OutputField = c.ContainerElement.Name);
        var setValue = new ApplyContainsFilterEvent
        {
            ContainedElements = containers.SelectMany(c => c.ContainedElements).Distinct().ToDictionary(e => e, e => doc.GetElement(new ElementId(e.ElementId))),
            AppliedParam = new ParameterViewModel("Comments", ParamType.Shared),
            SelectedOption = 1
        };
        setValue.Execute(uiApp);

        Assert.True(setValue.Success);
        Assert.Equal("Office", inOffice.LookupParameter("Comments").AsString());
        Assert.Equal("Office, Store", onTheWall.LookupParameter("Comments").AsString());
    }
}
