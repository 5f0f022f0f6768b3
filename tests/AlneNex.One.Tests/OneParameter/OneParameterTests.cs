using System.Reflection;
using System.Runtime.CompilerServices;
using AlneNex.Loader;
using AlneNex.One.OneParameter;
using AlneNex.One.OneParameter.Collectors;
using AlneNex.One.OneParameter.Core.ExternalEvents;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Model;
using AlneNex.One.OneParameter.Stores;
using AlneNex.One.OneParameter.ViewModel;
using AlneNex.One.Revit.GroupHelper;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using HostApplication = Autodesk.Revit.ApplicationServices.Application;
using SearchOption = AlneNex.One.OneParameter.Enums.SearchOption;

namespace AlneNex.One.Tests.OneParameter;

/// <summary>
/// The parameter tool over a project holding three generic models, each of its own type: the
/// models carry a "Comments" text parameter and their types a "Type Comments" one, both reading
/// "Door A-10", "door B-20" and "Wall". The store and collectors are made as the command makes
/// them; the view model is taken without its window.
/// </summary>
[Collection(RevitSession.Name)]
public class OneParameterTests
{
    private readonly UIApplication app = new(new HostApplication());
    private readonly Document doc = new("Project1");
    private readonly Element doorA, doorB, wall;
    private readonly ParameterStore store;
    private readonly long genericModels = (long)BuiltInCategory.OST_GenericModel;

    public OneParameterTests()
    {
        PluginContext2.CurrentUIDocument = app.OpenDocument(doc);
        ParameterDefinitionStore.ClearCache();
        doorA = Model("Door A-10");
        doorB = Model("door B-20");
        wall = Model("Wall");

        var categories = new CategoriesCollector(app);
        store = new ParameterStore(new ElementsCollector(app), new ParametersCollector(app),
            categories.GetCategoryDefinitions().Select(a => a.Id));
    }

    private Element Model(string comment)
    {
        var category = Category.GetCategory(doc, BuiltInCategory.OST_GenericModel);
        var type = doc.Add(new ElementType { Name = comment + " type", FamilyName = "Generic", Category = category });
        type.AddParameter(new Parameter("Type Comments", StorageType.String, comment));
        var element = doc.Add(new Element { Name = comment, Category = category, TypeId = type.Id });
        element.AddParameter(new Parameter("Comments", StorageType.String, comment));
        return element;
    }

    private ParameterDefinition Definition(string name) => store.GetParameters(genericModels).Single(p => p.Name == name);

    private string TypeComments(Element element) => doc.GetElement(element.GetTypeId()).LookupParameter("Type Comments").AsString();

    /// <summary>The view model as the window holds it, without the window.</summary>
    private static ViewModelOneParameter ViewModel(ParameterDefinition definition, Document document)
    {
        var viewModel = (ViewModelOneParameter)RuntimeHelpers.GetUninitializedObject(typeof(ViewModelOneParameter));
        viewModel.CurrentParameterInformation = new ParameterInformation(definition);
        viewModel.RevitDoc = document;
        return viewModel;
    }

    /// <summary>
    /// The search the Find button runs: the store's elements of the chosen categories that carry
    /// the parameter, kept when the view model passes their value, as rows.
    /// </summary>
    private List<ElementVM> Find(ViewModelOneParameter viewModel, string text, SearchOption option, bool activeView = false)
    {
        var passes = typeof(ViewModelOneParameter).GetMethod("ApplyParameterValue", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var definition = viewModel.CurrentParameterInformation.ParameterDefinition;
        return store.GetParameterCategoryElements(definition, [genericModels], activeView)
            .Where(e => (bool)passes.Invoke(viewModel, [text, StringComparison.OrdinalIgnoreCase, e, option])!)
            .Select(e => new ElementVM(e, definition)).ToList();
    }

    /// <summary>
    /// The edits on the view model's selected rows. ParameterManager's constructor reads the window
    /// from the view model (for the group warning), and WPF does not run here, so the manager is
    /// made without it and given the view model, its document and a progress step of one.
    /// </summary>
    private static ParameterManager Manager(ViewModelOneParameter viewModel)
    {
        var manager = (ParameterManager)RuntimeHelpers.GetUninitializedObject(typeof(ParameterManager));
        foreach (var (field, value) in new (string, object)[] { ("_viewModel", viewModel), ("_document", viewModel.RevitDoc), ("_progressValue", 1) })
            typeof(ParameterManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(manager, value);
        return manager;
    }

    [Fact]
    public void Elements_found_by_value_get_prefix_suffix_and_replacement_and_apply_commits_them_in_the_document()
    {
        var viewModel = ViewModel(Definition("Type Comments"), doc);
        var rows = Find(viewModel, "door", SearchOption.Contains);
        Assert.Equal([doorA.Id.Value, doorB.Id.Value], rows.Select(r => r.Id));
        viewModel.SelectedMatchingElements = rows;
        var manager = Manager(viewModel);

        manager.AddPrefix("L1-");
        manager.AddSuffix("/x");
        manager.ReplaceParameter("-10", "-11", ReplaceOption.MatchingValue, false);
        Assert.Equal(["L1-Door A-11/x", "L1-door B-20/x"], rows.Select(r => r.NewValue));
        Assert.Equal("Door A-10", TypeComments(doorA));

        manager.ApplyParameterChanges();

        Assert.Equal(("L1-Door A-11/x", "L1-door B-20/x", "Wall"), (TypeComments(doorA), TypeComments(doorB), TypeComments(wall)));
        Assert.All(rows, r => Assert.Equal(r.NewValue, r.CurrentValue));
    }

    [Fact]
    public void Replacing_the_entire_value_keeps_the_added_affixes_and_clearing_empties_the_values_in_the_document()
    {
        var viewModel = ViewModel(Definition("Type Comments"), doc);
        viewModel.SelectedMatchingElements = Find(viewModel, "Wall", SearchOption.Match);
        var manager = Manager(viewModel);
        manager.AddPrefix("A-");
        manager.ReplaceParameter(null, "Partition", ReplaceOption.EntireValue, false);
        manager.ApplyParameterChanges();
        Assert.Equal("A-Partition", TypeComments(wall));

        viewModel.SelectedMatchingElements = Find(viewModel, null, SearchOption.NotEmpty);
        manager.ClearParameter();
        manager.ApplyParameterChanges();

        Assert.All([doorA, doorB, wall], e => Assert.Equal(string.Empty, TypeComments(e)));
        Assert.Equal(3, Find(viewModel, null, SearchOption.Empty).Count);
    }

    [Fact]
    public void The_search_in_the_active_view_leaves_out_what_the_view_hides_and_matching_ignores_case_only_as_asked()
    {
        var view = doc.Add(new ViewPlan { Name = "Level 1" });
        doc.ActiveView = view;
        view.HideElements([doorB.Id]);
        var viewModel = ViewModel(Definition("Comments"), doc);

        Assert.Equal([doorA.Id.Value], Find(viewModel, "door", SearchOption.Contains, activeView: true).Select(r => r.Id));
        Assert.Equal([doorA.Id.Value, doorB.Id.Value], Find(viewModel, "door", SearchOption.Contains).Select(r => r.Id));
        Assert.Equal([wall.Id.Value], Find(viewModel, "WALL", SearchOption.Match).Select(r => r.Id));
        Assert.Empty(Find(viewModel, "Door", SearchOption.Match));
    }

    [Fact]
    public void Show_elements_before_any_search_leaves_the_selection_and_after_a_search_selects_the_found_elements()
    {
        var viewModel = ViewModel(Definition("Comments"), doc);
        viewModel.uIDocument = PluginContext2.CurrentUIDocument;
        viewModel.uIDocument.Selection.SetElementIds([wall.Id]);
        // The handler of the window's show-elements button (ShowElementsCmd).
        var show = typeof(ViewModelOneParameter).GetMethod("ShowElements", BindingFlags.Instance | BindingFlags.NonPublic)!;

        show.Invoke(viewModel, null);
        Assert.Equal([wall.Id], viewModel.uIDocument.Selection.GetElementIds());

        viewModel.MatchingElements = Find(viewModel, "door", SearchOption.Contains);
        show.Invoke(viewModel, null);
        Assert.Equal([doorA.Id, doorB.Id], viewModel.uIDocument.Selection.GetElementIds());
    }

    [Fact]
    public void A_read_only_parameter_is_left_as_it_is_while_the_other_elements_take_the_new_value()
    {
        doc.GetElement(doorB.GetTypeId()).LookupParameter("Type Comments").IsReadOnly = true;
        var viewModel = ViewModel(Definition("Type Comments"), doc);
        var rows = Find(viewModel, "door", SearchOption.Contains);
        viewModel.SelectedMatchingElements = rows;
        var manager = Manager(viewModel);
        manager.AddSuffix(" (checked)");

        manager.ApplyParameterChanges();

        Assert.Equal(("Door A-10 (checked)", "door B-20"), (TypeComments(doorA), TypeComments(doorB)));
        Assert.Equal(("Door A-10 (checked)", "door B-20"), (rows[0].CurrentValue, rows[1].CurrentValue));
    }

    [Fact]
    public void Family_types_are_searched_by_value_and_the_found_types_take_the_new_value()
    {
        var family = new Document("Chair", isFamilyDocument: true)
        {
            OwnerFamily = new Family { Name = "Chair", FamilyCategory = Category.GetCategory(doc, BuiltInCategory.OST_GenericModel) }
        };
        PluginContext2.CurrentUIDocument = app.OpenDocument(family);
        var manager = family.FamilyManager;
        var finish = manager.AddParameter("Finish", GroupTypeId.Materials, SpecTypeId.String.Text, false);
        using (var transaction = new Transaction(family, "types"))
        {
            transaction.Start();
            foreach (var (name, value) in new[] { ("Small", "Oak"), ("Large", "Dark oak"), ("Bar", "Steel") })
            {
                manager.NewType(name);
                manager.Set(finish, value);
            }
            transaction.Commit();
        }
        var definition = new ParameterStore(new ElementsCollector(app), new ParametersCollector(app), []).GetParameters(family.OwnerFamily.FamilyCategoryId.Value).Single();
        var search = new FamilyParameterExternalEvent(manager, definition, "oak", StringComparison.OrdinalIgnoreCase, SearchOption.Contains);

        search.Execute(app);

        Assert.Equal(["Small", "Large"], search.ElementVM.Select(r => r.Type));
        Assert.Equal("Bar", manager.CurrentType.Name);
        var viewModel = ViewModel(definition, family);
        viewModel.SelectedMatchingElements = search.ElementVM;
        var edits = Manager(viewModel);
        edits.ReplaceParameter(null, "Walnut", ReplaceOption.EntireValue, false);
        edits.ApplyParameterChanges();

        var values = manager.Types.Cast<FamilyType>().ToDictionary(t => t.Name, t => t.AsString(finish));
        Assert.Equal(("Walnut", "Walnut", "Steel"), (values["Small"], values["Large"], values["Bar"]));
    }

    [Fact]
    public void A_group_and_the_group_nested_in_it_are_both_ungrouped_for_apply()
    {
        // The groups Apply releases when the chosen models sit in a group and in the group nested in it.
        var nested = doc.Create.NewGroup([doorB.Id]);
        var outer = doc.Create.NewGroup([doorA.Id, nested.Id]);

        using (var transaction = new Transaction(doc, "ungroup"))
        {
            transaction.Start();
            // The handler without its window (the group option dialog's owner).
            var handler = (GroupHandler)RuntimeHelpers.GetUninitializedObject(typeof(GroupHandler));
            handler.UnGroupElements(doc, [nested.Id.Value, outer.Id.Value]);
            transaction.Commit();
        }

        Assert.Equal((ElementId.InvalidElementId, ElementId.InvalidElementId), (doorA.GroupId, doorB.GroupId));
        Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(Group)));
    }
}
