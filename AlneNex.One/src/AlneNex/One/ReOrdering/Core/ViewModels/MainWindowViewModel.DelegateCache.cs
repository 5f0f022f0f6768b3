/*
 * Supplies small instance methods that other code passes as predicates, selectors and factories
 * while it filters elements, reads and resets parameter values, and turns model locations into
 * curves and geometry lines. The tree checks start at a category, family or type and go down
 * through ChildElementsReader.GetChildren level by level: three levels below a category, two below
 * a family and one below a type. Each check casts the leaves to Instance and stops at the first
 * one that passes. Inner steps are reached through Shared as method groups. Parameter names are
 * normalized before they are compared or sorted.
 */
using System.Collections.Concurrent;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Base;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using Support;
using ElementId = Autodesk.Revit.DB.ElementId;
using Line = AlneNex.One.GeometryLibrary.Line;
using ParameterFilterElement = Autodesk.Revit.DB.ParameterFilterElement;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public partial class MainWindowViewModel : ViewModelBase
{
    internal sealed partial class DelegateCache
    {
        /// <summary>
        /// Calls InstanceHolder4032.GetParameter twice, once for each branch. The ?? operator means
        /// the pending value from NewValueReader wins whenever it is non-null, even if it is an
        /// empty string. Only a null result falls back to the value that InstanceHolder1384 reads
        /// from the same parameter.
        /// </summary>
        internal string GetInstanceName(Instance instance)
        {
            return NewValueReader.Read(InstanceHolder4032.GetParameter(instance))
                   ?? InstanceHolder1384.GetValue(InstanceHolder4032.GetParameter(instance));
        }

        /// <summary>
        /// Normalizes the entry's key, read by reference through GetKey(ref entry), before
        /// comparing it with the fixed property name. Keys that differ only in ways the normalizer
        /// removes are therefore treated as equal.
        /// </summary>
        internal bool IsParameterValueEntry(KeyValuePair<string, object> entry)
        {
            return Singleton258.IsPropertyNamed(Holder1743.Normalize(SingletonHolder3625.GetKey(ref entry)), "ParameterValue");
        }

        internal bool IsParameterValuePair(KeyValuePair<string, object> entry)
        {
            return Singleton258.IsPropertyNamed(Holder1743.Normalize(SingletonHolder3625.GetKey(ref entry)), "ParameterValue");
        }

        /// <summary>
        /// The result depends only on the checked state that InstanceHolder3795 reports; placement,
        /// pin and update state are not consulted.
        /// </summary>
        internal bool IsInstanceEnabled(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceIncluded2(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        /// <summary>
        /// Wraps InstanceValidator.IsValid without changing its result, so a false from the
        /// validator is returned as false here.
        /// </summary>
        internal bool IsInstanceLocked(Instance instance)
        {
            return InstanceValidator.IsValid(instance);
        }

        /// <summary>
        /// Resolves the id in two steps: SharedHolder295 first yields the element reference held by
        /// the instance, then HollowKiln maps that reference to a Revit ElementId.
        /// </summary>
        internal ElementId GetInstanceElementId(Instance instance)
        {
            return HollowKiln.GetElementId(SharedHolder295.GetElementReference(instance));
        }

        internal bool IsInstanceReadOnly(Instance instance)
        {
            return InstanceValidator.IsValid(instance);
        }

        internal ElementId GetInstanceElementKey(Instance instance)
        {
            return HollowKiln.GetElementId(SharedHolder295.GetElementReference(instance));
        }

        internal bool IsInstanceHidden(Instance instance)
        {
            return InstanceValidator.IsValid(instance);
        }

        internal ElementId GetInstanceElementRef(Instance instance)
        {
            return HollowKiln.GetElementId(SharedHolder295.GetElementReference(instance));
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so InstanceValidator.IsValid is called only for instances
        /// whose checked state is true.
        /// </summary>
        internal bool IsInstanceEnabledAndLocked(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance) && InstanceValidator.IsValid(instance);
        }

        internal ElementId GetInstanceElementToken(Instance instance)
        {
            return HollowKiln.GetElementId(SharedHolder295.GetElementReference(instance));
        }

        /// <summary>
        /// Goes three GetChildren levels below the category, two of them through the SelectMany
        /// steps, then casts every leaf to Instance. Cast throws InvalidCastException on a leaf of
        /// another type. Because the chain is lazy and Any stops at the first unplaced instance,
        /// later branches are not walked. A category with no leaves returns false.
        /// </summary>
        internal bool CategoryHasInstances(InstanceCategory category)
        {
            return ChildElementsReader.GetChildren(category)
                .SelectMany(Shared.GetChildElements)
                .SelectMany(Shared.GetNestedElements)
                .Cast<Instance>()
                .Any(Shared.IsInstanceUnplaced);
        }

        /// <summary>
        /// Each of these child selectors only forwards to ChildElementsReader.GetChildren, so any
        /// depth or order change must be made in that reader or in the SelectMany chains that call
        /// them.
        /// </summary>
        internal IEnumerable<BaseElement> GetChildElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal IEnumerable<BaseElement> GetNestedElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstanceUnplaced(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        internal bool IsInstanceChecked(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        /// <summary>
        /// Writes an empty string rather than null as the new value, so a later GetInstanceName
        /// read finds a non-null value and does not fall back to the current one.
        /// </summary>
        internal void ClearInstanceParameter(Instance instance)
        {
            NewValueWriter.Write(InstanceHolder4032.GetParameter(instance), "");
        }

        /// <summary>
        /// Both conditions must hold. The update state is compared with UpdateStates.Modified only
        /// after the checked state passes, because &amp;&amp; short-circuits.
        /// </summary>
        internal bool IsInstanceModifiedAndEnabled(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance) && UpdateStateReader.GetState(instance) == UpdateStates.Modified;
        }

        internal bool IsInstanceActive(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceModified(Instance instance)
        {
            return UpdateStateReader.GetState(instance) == UpdateStates.Modified;
        }

        /// <summary>
        /// Ignores its argument so it can be passed where a predicate is required and every
        /// instance should pass.
        /// </summary>
        internal bool AlwaysAccept(Instance instance)
        {
            return true;
        }

        /// <summary>
        /// Reads the parameter's value through InstanceHolder1384 and writes that same value back
        /// through NewValueWriter. The pending value then equals the value read, and
        /// GetInstanceName returns it.
        /// </summary>
        internal void ResetInstanceValue(Instance instance)
        {
            NewValueWriter.Write(InstanceHolder4032.GetParameter(instance), InstanceHolder1384.GetValue(InstanceHolder4032.GetParameter(instance)));
        }

        /// <summary>
        /// Negates the pin state, so pinned instances are the ones filtered out.
        /// </summary>
        internal bool IsInstanceNotPinned(Instance instance)
        {
            return !Holder1492.IsPinned(instance);
        }

        /// <summary>
        /// Same three-level walk as CategoryHasInstances. The leaf test here is
        /// InstanceHolder2235.IsMatch instead of the placement check, and the walk still stops at
        /// the first match.
        /// </summary>
        internal bool CategoryHasFilteredInstances(InstanceCategory category)
        {
            return ChildElementsReader.GetChildren(category)
                .SelectMany(Shared.GetOwnedElements)
                .SelectMany(Shared.GetContainedElements)
                .Cast<Instance>()
                .Any(Shared.IsInstanceMatching);
        }

        internal IEnumerable<BaseElement> GetOwnedElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal IEnumerable<BaseElement> GetContainedElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstanceMatching(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        /// <summary>
        /// Three-level walk whose leaf test is InstanceHolder2235.IsMatch, reached through
        /// IsInstanceQualified.
        /// </summary>
        internal bool CategoryHasMatchingInstances(InstanceCategory category)
        {
            return ChildElementsReader.GetChildren(category)
                .SelectMany(Shared.GetMemberElements)
                .SelectMany(Shared.GetLinkedElements)
                .Cast<Instance>()
                .Any(Shared.IsInstanceQualified);
        }

        internal IEnumerable<BaseElement> GetMemberElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal IEnumerable<BaseElement> GetLinkedElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstanceQualified(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        /// <summary>
        /// Three-level walk whose leaf test is the placement check, reached through
        /// IsInstancePlacementPending.
        /// </summary>
        internal bool CategoryHasQualifiedInstances(InstanceCategory category)
        {
            return ChildElementsReader.GetChildren(category)
                .SelectMany(Shared.GetGroupedElements)
                .SelectMany(Shared.GetSiblingElements)
                .Cast<Instance>()
                .Any(Shared.IsInstancePlacementPending);
        }

        internal IEnumerable<BaseElement> GetGroupedElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal IEnumerable<BaseElement> GetSiblingElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstancePlacementPending(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        internal bool IsInstanceRequired(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceOptional(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceAvailable(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceTypeEnabled(InstanceType instanceType)
        {
            return InstanceHolder3795.IsChecked(instanceType);
        }

        internal InstanceType PassThroughInstanceType(InstanceType instanceType)
        {
            return instanceType;
        }

        /// <summary>
        /// A type's direct children are cast to Instance. The cast is lazy, so a wrong child type
        /// fails only when the sequence is enumerated.
        /// </summary>
        internal IEnumerable<Instance> GetTypeInstances(InstanceType instanceType)
        {
            return ChildElementsReader.GetChildren(instanceType).Cast<Instance>();
        }

        /// <summary>
        /// Takes the instance sequence from the group's value, read by reference through
        /// LightHolder, and lets PickPrimaryInstance choose one. The key type is never read.
        /// </summary>
        internal Instance GetFirstInstanceOfGroup(KeyValuePair<InstanceType, IEnumerable<Instance>> group)
        {
            return PickPrimaryInstance(LightHolder.GetValue(ref group));
        }

        internal IEnumerable<Instance> GetGroupInstances(KeyValuePair<InstanceType, IEnumerable<Instance>> group)
        {
            return LightHolder.GetValue(ref group);
        }

        /// <summary>
        /// Any stops after the first element of the bag, so the check costs no more than one step
        /// past the fetch.
        /// </summary>
        internal bool HasParameters(Instance instance)
        {
            return Holder321.GetParameters(instance).Any();
        }

        internal string GetParameterDisplayName(ParameterInfo parameter)
        {
            return SingletonHolder080.Normalize(SingletonHolder3113.GetName(parameter));
        }

        /// <summary>
        /// OrderBy is a stable sort keyed by GetParameterSortKey. Names that normalize to the same
        /// key keep the order in which the ConcurrentBag enumerates them, and that order is not
        /// defined for a bag. The default string comparer is culture-sensitive, so the order can
        /// differ between cultures.
        /// </summary>
        internal IOrderedEnumerable<ParameterInfo> GetOrderedParameters(Instance instance)
        {
            ConcurrentBag<ParameterInfo> parameters = Holder321.GetParameters(instance);
            return parameters.OrderBy(Shared.GetParameterSortKey);
        }

        /// <summary>
        /// Uses the same normalize-then-name chain as GetParameterDisplayName, so the list is
        /// sorted by exactly the text it shows.
        /// </summary>
        internal string GetParameterSortKey(ParameterInfo parameter)
        {
            return SingletonHolder080.Normalize(SingletonHolder3113.GetName(parameter));
        }

        internal ConcurrentBag<ParameterInfo> GetInstanceParameters(Instance instance)
        {
            return LayerCache.GetParameters(instance);
        }

        internal Instance PassThroughInstance(Instance instance)
        {
            return instance;
        }

        /// <summary>
        /// string.Equals compares content, not object identity. The result is true when the value
        /// read for the entry's ParameterInfo has the same characters as TextValueHolder.Text, even
        /// when the two are different objects.
        /// </summary>
        internal bool IsInstanceValueMatch(KeyValuePair<Instance, ParameterInfo> entry)
        {
            return string.Equals(InstanceHolder1384.GetValue(SecretHolder.GetValue(ref entry)), TextValueHolder.Text);
        }

        /// <summary>
        /// Both names come from ParameterIdResolver, so the comparison with cachedParameter runs on
        /// the same kind of name on each side, and the property-name rule of Singleton258 decides
        /// equality.
        /// </summary>
        internal bool IsParameterNameMatch(ParameterInfo parameter)
        {
            return Singleton258.IsPropertyNamed(ParameterIdResolver.GetName(parameter), ParameterIdResolver.GetName(cachedParameter));
        }

        /// <summary>
        /// Passes the current selection from InstanceHolder3416 to AlertService and returns that
        /// call's result directly.
        /// </summary>
        internal bool IsSessionReady()
        {
            return AlertService.ShowNoSelectionMessage(InstanceHolder3416.GetSelection());
        }

        /// <summary>
        /// A null instance returns false before the validator is called, so IsFlagged never
        /// receives null from this method.
        /// </summary>
        internal bool IsInstanceFlagged(Instance instance)
        {
            if (instance == null)
                return false;
            return InstanceValidator.IsFlagged(instance);
        }

        internal bool IsInstanceSupported(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance);
        }

        internal bool IsInstanceSupportedAndLocked(Instance instance)
        {
            return InstanceHolder3795.IsChecked(instance) && InstanceValidator.IsValid(instance);
        }

        internal string GetFilterName(ParameterFilterElement filter)
        {
            return SharedHolder266.GetName(filter);
        }

        internal string GetSelectionName(SavedSelection selection)
        {
            return SharedInstanceHolder349.GetName(selection);
        }

        /// <summary>
        /// A new ValueFilterContext is made on each call and its Values set before Any runs, so
        /// MatchesKey sees this call's dictionary and no state is shared between calls. The result
        /// is true as soon as one category key matches, and false when the category has no keys.
        /// </summary>
        internal bool CategoryMatchesValues(InstanceCategory category, Dictionary<string, object> values)
        {
            var context = new ValueFilterContext();
            context.Values = values;
            return CategoryKeyReader.GetKeys(category).Any(context.MatchesKey);
        }

        /// <summary>
        /// Both arguments are ignored and every family passes. The values dictionary matters only
        /// to CategoryMatchesValues.
        /// </summary>
        internal bool AcceptFamily(InstanceFamily family, Dictionary<string, object> values)
        {
            return true;
        }

        internal bool AcceptInstanceType(InstanceType instanceType, Dictionary<string, object> values)
        {
            return true;
        }

        internal bool AcceptInstance(Instance instance)
        {
            return true;
        }

        internal bool IsInstanceInScope(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        internal bool IsInstanceOffHost(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        internal bool AcceptTypeAlways(InstanceType instanceType)
        {
            return true;
        }

        /// <summary>
        /// Walks one level, from the type to its instances, and returns true on the first one that
        /// InstanceHolder2235.IsMatch accepts. A type with no instances returns false.
        /// </summary>
        internal bool TypeHasMatchingInstances(InstanceType instanceType)
        {
            return ChildElementsReader.GetChildren(instanceType).Cast<Instance>().Any(Shared.IsInstanceInRange);
        }

        internal bool IsInstanceInRange(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        /// <summary>
        /// One-level walk whose leaf test is PlacementChecker.IsUnplaced, reached through
        /// IsInstanceDetached.
        /// </summary>
        internal bool TypeHasLinkedInstances(InstanceType instanceType)
        {
            return ChildElementsReader.GetChildren(instanceType).Cast<Instance>().Any(Shared.IsInstanceDetached);
        }

        internal bool IsInstanceDetached(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        internal bool AcceptFamilyAlways(InstanceFamily family)
        {
            return true;
        }

        internal bool AcceptTypeUnconditionally(InstanceType instanceType)
        {
            return true;
        }

        /// <summary>
        /// Walks two levels below the family, through GetBranchElements, casts each leaf to
        /// Instance and stops at the first match.
        /// </summary>
        internal bool FamilyHasInRangeInstances(InstanceFamily family)
        {
            return ChildElementsReader.GetChildren(family)
                .SelectMany(Shared.GetBranchElements)
                .Cast<Instance>()
                .Any(Shared.IsInstanceWithinRange);
        }

        internal IEnumerable<BaseElement> GetBranchElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstanceWithinRange(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        internal bool TypeHasWithinRangeInstances(InstanceType instanceType)
        {
            return ChildElementsReader.GetChildren(instanceType).Cast<Instance>().Any(Shared.IsInstanceInBounds);
        }

        internal bool IsInstanceInBounds(Instance instance)
        {
            return InstanceHolder2235.IsMatch(instance);
        }

        /// <summary>
        /// Two-level family walk like FamilyHasInRangeInstances, but the leaf test is the placement
        /// check, reached through IsInstanceOffSite.
        /// </summary>
        internal bool FamilyHasDetachedInstances(InstanceFamily family)
        {
            return ChildElementsReader.GetChildren(family)
                .SelectMany(Shared.GetLeafElements)
                .Cast<Instance>()
                .Any(Shared.IsInstanceOffSite);
        }

        internal IEnumerable<BaseElement> GetLeafElements(BaseElement element)
        {
            return ChildElementsReader.GetChildren(element);
        }

        internal bool IsInstanceOffSite(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        internal bool TypeHasLooseInstances(InstanceType instanceType)
        {
            return ChildElementsReader.GetChildren(instanceType).Cast<Instance>().Any(Shared.IsInstanceLoose);
        }

        internal bool IsInstanceLoose(Instance instance)
        {
            return PlacementChecker.IsUnplaced(instance);
        }

        /// <summary>
        /// The checked state is read from the node passed in, not from its children, so a checked
        /// category can still hold unchecked instances.
        /// </summary>
        internal bool IsCategoryEnabled(InstanceCategory category)
        {
            return InstanceHolder3795.IsChecked(category);
        }

        internal bool IsFamilyEnabled(InstanceFamily family)
        {
            return InstanceHolder3795.IsChecked(family);
        }

        internal bool IsTypeEnabled(InstanceType instanceType)
        {
            return InstanceHolder3795.IsChecked(instanceType);
        }

        internal bool IsCategoryActive(InstanceCategory category)
        {
            return InstanceHolder3795.IsChecked(category);
        }

        internal bool IsFamilyActive(InstanceFamily family)
        {
            return InstanceHolder3795.IsChecked(family);
        }

        internal bool IsTypeActive(InstanceType instanceType)
        {
            return InstanceHolder3795.IsChecked(instanceType);
        }

        /// <summary>
        /// Resolves the curve in a fixed order: the application from WorksetUpdater, its document,
        /// the element with this id, the element's location, and finally the curve that
        /// SheetSlot106 takes from that location. Each step feeds the next, and nothing is cached
        /// between calls.
        /// </summary>
        internal Autodesk.Revit.DB.Curve GetElementCurve(ElementId elementId)
        {
            return SheetSlot106.GetCurve(LocationReader.GetLocation(Singleton325.GetElement(Singleton298.GetDocument(WorksetUpdater.GetApplication()), elementId)));
        }

        /// <summary>
        /// Turns a Revit line into the GeometryLibrary Line type through ScaleDefaults.ToLine, so
        /// later geometry work does not depend on Revit types.
        /// </summary>
        internal Line ConvertToGeometryLine(Autodesk.Revit.DB.Line line)
        {
            return ScaleDefaults.ToLine(line);
        }

        internal bool IsPolygonClosed(ElementPolygon polygon)
        {
            return PolygonChecker.IsClosed(polygon);
        }

        /// <summary>
        /// The count is read through Holder1692 from the polygon as given. Whether a closing vertex
        /// is counted depends on that holder.
        /// </summary>
        internal int GetPolygonVertexCount(ElementPolygon polygon)
        {
            return Holder1692.GetVertexCount(polygon);
        }

        internal double GetPolygonArea(ElementPolygon polygon)
        {
            return Holder040.GetArea(polygon);
        }

        /// <summary>
        /// Walks the same application, document, element, location and curve chain as
        /// GetElementCurve.
        /// </summary>
        internal Autodesk.Revit.DB.Curve GetElementBoundaryCurve(ElementId elementId)
        {
            return SheetSlot106.GetCurve(LocationReader.GetLocation(Singleton325.GetElement(Singleton298.GetDocument(WorksetUpdater.GetApplication()), elementId)));
        }

        internal Line ToGeometryLine(Autodesk.Revit.DB.Line line)
        {
            return ScaleDefaults.ToLine(line);
        }

        internal bool IsPolygonValid(ElementPolygon polygon)
        {
            return PolygonChecker.IsClosed(polygon);
        }

        internal int GetPolygonSideCount(ElementPolygon polygon)
        {
            return Holder1692.GetVertexCount(polygon);
        }

        internal double GetPolygonPerimeter(ElementPolygon polygon)
        {
            return Holder040.GetArea(polygon);
        }

        internal bool IsInstanceNotFixed(Instance instance)
        {
            return !Holder1492.IsPinned(instance);
        }

        internal bool IsInstanceNotTagged(Instance instance)
        {
            return !Holder1492.IsPinned(instance);
        }

        internal bool IsInstanceProtected(Instance instance)
        {
            return InstanceValidator.IsValid(instance);
        }

        /// <summary>
        /// Negates RuleChecker.IsDefined, so the method is true only for rules the checker does not
        /// report as defined.
        /// </summary>
        internal bool IsRuleNotDefined(Rule rule)
        {
            return !RuleChecker.IsDefined(rule);
        }

        /// <summary>
        /// The text is built from the rule's source, which RuleTextSource returns, not from the
        /// rule object itself.
        /// </summary>
        internal string GetRuleDisplayText(Rule rule)
        {
            return SheetSlot421.GetDisplayText(RuleTextSource.GetSource(rule));
        }

        /// <summary>
        /// The steps must run in this order: the value is created first, then its name, its value
        /// and its CustomValueType.Parameter tag are set. The name comes from ParameterIdResolver
        /// and the value from Holder2554, both read from the same parameter.
        /// </summary>
        internal CustomValue CreateParameterCustomValue(ParameterInfo parameter)
        {
            CustomValue customValue = ScheduleBulbOption.Create();
            KeystoneKiln.SetName(customValue, ParameterIdResolver.GetName(parameter));
            InstanceHolder2625.SetValue(customValue, Holder2554.GetValue(parameter));
            Holder191.SetValueType(customValue, CustomValueType.Parameter);
            return customValue;
        }
    }
}
