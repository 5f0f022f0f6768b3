using System;
using System.Linq;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Contains tab's custom column: each container shows its value of the parameter picked in the custom
// parameter box, which lists the first container's parameters (built-in, project and shared) and starts on
// its default pick.
public class ContainsCustomColumnTests
{
    [Fact]
    public void The_custom_column_shows_each_rooms_value_of_the_shared_parameter_picked_by_default()
    {
        var doc = new Document("Project1");
        var rooms = Category.GetCategory(doc, BuiltInCategory.OST_Rooms);
        var office = doc.Add(new Room { Name = "Office", Category = rooms });
        var store = doc.Add(new Room { Name = "Store", Category = rooms });
        var fireRating = office.AddParameter(new Parameter("Fire Rating", Guid.NewGuid(), StorageType.String, "60"));
        // The same shared parameter on the other room: one definition, so one id, as Revit gives it.
        store.AddParameter(new Parameter(fireRating.Definition, StorageType.String, "90") { GUID = fireRating.GUID });
        var containers = new[] { office, store }.Select(room => new ContainerViewModel(doc, room)).ToList();

        // As the tab fills its list: the first container's parameters and their default, then each container's value.
        var picked = containers[0].GetDefaultParameter(containers[0].GetParameter());
        containers.ForEach(container => container.SetParameterValue(doc, picked));

        Assert.Equal("Fire Rating", picked.Name);
        Assert.Equal(new[] { "60", "90" }, containers.Select(container => container.Number));
    }
}
