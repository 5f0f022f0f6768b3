/*
 * Holds cached predicates, key selectors and comparers for LINQ queries across the add-in. Each
 * group sits in a small serializable class with one shared Instance, and that Instance's methods
 * are the delegate targets. The public static delegate fields start empty and are bound to
 * Instance's methods on first use, as SortCategory and the PredicateSelectionFilter constructor
 * show, so later queries reuse one delegate object. Most methods read one value through a helper
 * and compare it with a constant view type, parameter type or sheet name. Also holds a Revit
 * selection filter driven by an element predicate, name-ordered sorting of category and family
 * children, and error logging for detail-number updates.
 */
namespace Support
{
    internal static class ViewFilters2
    {
        /// <summary>
        /// Target object for the view-type predicates and the ParameterInfo grouping selectors
        /// below. Each static field holds a delegate bound to one of Instance's methods, so a query
        /// can reuse it instead of making a new delegate.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewPredicateCache
        {
            /// <summary>
            /// Cached predicate over ViewManagerView. It stays null until a caller binds it to
            /// IsFloorPlan, and is reused after that.
            /// </summary>
            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> FloorPlanFilter;

            /// <summary>
            /// A second cached slot for the floor-plan test, bound to IsFloorPlanCheck, so two
            /// separate queries can each keep their own delegate.
            /// </summary>
            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> FloorPlanSecondFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> ElevationFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> ElevationSecondFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> SectionViewFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> DetailViewFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> ThreeDViewFilter;

            public static global::System.Predicate<AlneNex.One.SheetGen.ViewManagerView> ThreeDSecondFilter;

            /// <summary>
            /// Key selector from a ParameterInfo to an ElementId, for grouping a parameter list by
            /// element.
            /// </summary>
            public static global::System.Func<AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo, global::Autodesk.Revit.DB.ElementId> ParameterElementIdSelector;

            /// <summary>
            /// Reads the key of an element-id group. Used together with GroupFirstParameter, it
            /// reduces a grouped list to one entry per element id.
            /// </summary>
            public static global::System.Func<global::System.Linq.IGrouping<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo>, global::Autodesk.Revit.DB.ElementId> GroupElementIdSelector;

            /// <summary>
            /// Picks the first ParameterInfo of each group. With GroupElementIdSelector as the key,
            /// only one parameter per element id is kept, and later duplicates are dropped.
            /// </summary>
            public static global::System.Func<global::System.Linq.IGrouping<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo>, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo> GroupFirstParameter;

            public static global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo>, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo> PairParameterSelector;

            /// <summary>
            /// Single shared instance whose methods are the delegate targets for the static fields
            /// above.
            /// </summary>
            public static readonly ViewPredicateCache Instance = InstanceHolder3935.ckms();

            /// <summary>
            /// Reads the view's type through SheetSlot355.cnac and returns true only for
            /// ViewType.FloorPlan. Every other view type, including CeilingPlan, is rejected.
            /// </summary>
            internal bool IsFloorPlan(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.FloorPlan;
            }

            /// <summary>
            /// Same test as IsFloorPlan, kept as a separate method so FloorPlanSecondFilter can
            /// bind to it.
            /// </summary>
            internal bool IsFloorPlanCheck(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.FloorPlan;
            }

            internal bool IsElevation(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.ThreeD;
            }

            internal bool IsElevationCheck(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.ThreeD;
            }

            internal bool IsSectionOrDrafting(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.Section
                    || SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.Elevation;
            }

            internal bool IsDraftingOrSection(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.Elevation
                    || SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.Section;
            }

            internal bool IsThreeD(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.CeilingPlan;
            }

            internal bool IsThreeDCheck(AlneNex.One.SheetGen.ViewManagerView view)
            {
                return SheetSlot355.cnac(view) == global::Autodesk.Revit.DB.ViewType.CeilingPlan;
            }

            /// <summary>
            /// Reads the element id of one parameter through TitleblockFactory.cwnt. This is the
            /// grouping key that ParameterElementIdSelector exposes.
            /// </summary>
            internal global::Autodesk.Revit.DB.ElementId ParameterElementId(AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo parameter)
            {
                return TitleblockFactory.cwnt(parameter);
            }

            /// <summary>
            /// Reads the key of an element-id group through SheetSlot122.cmhm instead of accessing
            /// the Key property directly.
            /// </summary>
            internal global::Autodesk.Revit.DB.ElementId GroupElementId(global::System.Linq.IGrouping<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo> group)
            {
                return SheetSlot122.cmhm(group);
            }

            /// <summary>
            /// Groups made by GroupBy always hold at least one item, so First succeeds on them. A
            /// hand-built empty grouping would make First throw InvalidOperationException.
            /// </summary>
            internal AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo GroupFirstParameterOf(global::System.Linq.IGrouping<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo> group)
            {
                return global::System.Linq.Enumerable.First(group);
            }

            /// <summary>
            /// The key/value pair is passed by reference to PairParameterReader.clcq, which
            /// supplies the parameter returned here.
            /// </summary>
            internal AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo PairParameter(global::System.Collections.Generic.KeyValuePair<global::Autodesk.Revit.DB.ElementId, AlneNex.One.SheetGen.TemplateTransfer.ParameterInfo> pair)
            {
                return PairParameterReader.clcq(ref pair);
            }
        }
    }
    internal static partial class ViewCacheFilters
    {
        /// <summary>
        /// Target object for the view and element predicates. IsViewSupported and IsViewAllowed
        /// each forward to a single helper check and add no logic of their own.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewCacheFilterSet
        {
            /// <summary>
            /// Cached view predicate, filled on first use and then reused by later view queries.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.View, bool> IsViewEligible;

            public static global::System.Func<global::Autodesk.Revit.DB.View, bool> IsViewNotTemplate;

            /// <summary>
            /// Cached element predicate for the same collection step as the view predicates above.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementEligible;

            /// <summary>
            /// Shared instance that the delegate fields bind to.
            /// </summary>
            public static readonly ViewCacheFilterSet Instance = PressureCache.daiq();

            /// <summary>
            /// The whole answer comes from Holder0922.cwxz; nothing is checked here.
            /// </summary>
            internal bool IsViewSupported(global::Autodesk.Revit.DB.View view)
            {
                return Holder0922.cwxz(view);
            }

            /// <summary>
            /// Forwards to aikq on the enclosing partial ViewCacheFilters class.
            /// </summary>
            internal bool IsViewAllowed(global::Autodesk.Revit.DB.View view)
            {
                return ViewCacheFilters.aikq(view);
            }
        }
    }
    internal static partial class ElementFilters
    {
        /// <summary>
        /// Element-level predicates and id selectors used while collecting elements. The two
        /// filters let through every element that is not of the type they inspect, so only
        /// annotation symbols and schedule sheet instances can be rejected.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ElementFilterCache
        {
            /// <summary>
            /// Cached delegate bound to IsAnnotationAllowed when first needed.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementSelectable;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, global::Autodesk.Revit.DB.ElementId> ElementIdSelector;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsScheduleSheetSelectable;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, global::Autodesk.Revit.DB.ElementId> ElementIdOf;

            /// <summary>
            /// Cached selector that returns a family instance's first built-in parameter value, or
            /// 0 when that parameter is absent.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.FamilyInstance, double> ParameterOneValue;

            public static global::System.Func<global::Autodesk.Revit.DB.FamilyInstance, double> ParameterTwoValue;

            public static readonly ElementFilterCache Instance = ElementFilterFactory2.cldq();

            /// <summary>
            /// Elements that are not annotation symbols pass. An annotation symbol passes only when
            /// InstanceHolder2915.ckeq returns null for it and InstanceHolder2812.bdzi accepts its
            /// element id against the value from Holder2484.cdjb. When ckeq returns anything else,
            /// the symbol is rejected without calling bdzi.
            /// </summary>
            internal bool IsAnnotationAllowed(global::Autodesk.Revit.DB.Element element)
            {
                global::Autodesk.Revit.DB.AnnotationSymbol symbol = global::AnnotationSymbolLookup.buzq(element);
                // Not an annotation symbol, so this filter has nothing to exclude it for.
                if (symbol is null)
                {
                    return true;
                }
                if (InstanceHolder2915.ckeq(symbol) is null)
                {
                    return InstanceHolder2812.bdzi(ElementIdAccessor.dbmm(symbol), Holder2484.cdjb());
                }
                return false;
            }

            /// <summary>
            /// Reads the element's id through InstanceHolder0943.betq. ElementIdOfSource below does
            /// exactly the same, so the two delegate slots stay separate.
            /// </summary>
            internal global::Autodesk.Revit.DB.ElementId ElementIdOfElement(global::Autodesk.Revit.DB.Element element)
            {
                return InstanceHolder0943.betq(element);
            }

            /// <summary>
            /// Non-schedule elements pass. A ScheduleSheetInstance passes only when
            /// ScheduleSheetChecker.baxx returns false for it.
            /// </summary>
            internal bool IsScheduleSheetAllowed(global::Autodesk.Revit.DB.Element element)
            {
                global::Autodesk.Revit.DB.ScheduleSheetInstance schedule = global::ScheduleSheetLookup.czhs(element);
                if (schedule is null)
                {
                    return true;
                }
                return !ScheduleSheetChecker.baxx(schedule);
            }

            internal global::Autodesk.Revit.DB.ElementId ElementIdOfSource(global::Autodesk.Revit.DB.Element element)
            {
                return InstanceHolder0943.betq(element);
            }

            /// <summary>
            /// Looks up a built-in parameter by its numeric id and returns its value through
            /// Holder2444.cdis. A missing parameter yields 0, so a caller cannot tell an absent
            /// parameter from a stored zero.
            /// </summary>
            internal double ReadFirstParameter(global::Autodesk.Revit.DB.FamilyInstance instance)
            {
                global::Autodesk.Revit.DB.Parameter parameter = SingletonHolder0904.cbmz(instance, (global::Autodesk.Revit.DB.BuiltInParameter)(-1007410));
                if (parameter is null)
                {
                    return 0d;
                }
                return Holder2444.cdis(parameter);
            }

            /// <summary>
            /// Same as ReadFirstParameter for the next built-in parameter id, and it also returns 0
            /// when that parameter is absent.
            /// </summary>
            internal double ReadSecondParameter(global::Autodesk.Revit.DB.FamilyInstance instance)
            {
                global::Autodesk.Revit.DB.Parameter parameter = SingletonHolder0904.cbmz(instance, (global::Autodesk.Revit.DB.BuiltInParameter)(-1007411));
                if (parameter is null)
                {
                    return 0d;
                }
                return Holder2444.cdis(parameter);
            }
        }

        private sealed partial class SheetElementIterator : global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.ElementId>, global::System.Collections.IEnumerable, global::System.Collections.Generic.IEnumerator<global::Autodesk.Revit.DB.ElementId>, global::System.Collections.IEnumerator, global::System.IDisposable
        {
            /// <summary>
            /// Position in the iteration. The constructor's argument sets its starting value.
            /// </summary>
            private int state;
            /// <summary>
            /// Element id produced most recently. Both Current properties return it.
            /// </summary>
            private global::Autodesk.Revit.DB.ElementId current;
            /// <summary>
            /// Value captured from CollectorStateReader.bpka when the object is built.
            /// </summary>
            private int initialThreadId;
            private global::Autodesk.Revit.DB.ViewSheet sheet;
            /// <summary>
            /// Public sheet field set by whoever creates the iterator. The private sheet field
            /// above is a separate slot of the same type.
            /// </summary>
            public global::Autodesk.Revit.DB.ViewSheet Sheet;
            /// <summary>
            /// Enumerator over element ids, kept as a field so the walk through those ids survives
            /// between steps.
            /// </summary>
            private global::System.Collections.Generic.IEnumerator<global::Autodesk.Revit.DB.ElementId> elementIdEnumerator;
            /// <summary>
            /// Enumerator over schedule sheet instances, kept across steps in the same way.
            /// </summary>
            private global::System.Collections.Generic.IEnumerator<global::Autodesk.Revit.DB.ScheduleSheetInstance> scheduleEnumerator;
            /// <summary>
            /// Enumerator over electrical panel schedule instances, the third source of ids kept
            /// across steps.
            /// </summary>
            private global::System.Collections.Generic.IEnumerator<global::Autodesk.Revit.DB.Electrical.PanelScheduleSheetInstance> panelScheduleEnumerator;

            [global::System.Diagnostics.DebuggerHidden]
            public SheetElementIterator(int state)
            {
                this.state = state;
                initialThreadId = CollectorStateReader.bpka();
            }

            /// <summary>
            /// Returns the last produced id. By the IEnumerator contract, the value is meaningful
            /// only after a successful advance.
            /// </summary>
            global::Autodesk.Revit.DB.ElementId global::System.Collections.Generic.IEnumerator<global::Autodesk.Revit.DB.ElementId>.Current
            {
                [global::System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Non-generic view of the same current id, typed as object for IEnumerator consumers.
            /// </summary>
            object global::System.Collections.IEnumerator.Current
            {
                [global::System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }
        }
    }
    internal static class ProjectInfoFilters
    {
        /// <summary>
        /// Complementary predicate pair over SelectionParameter. Every parameter satisfies exactly
        /// one of the two, so filtering with each splits a list into two disjoint parts.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ProjectInfoFilterCache
        {
            public static global::System.Func<AlneNex.One.SheetGen.SelectionParameter, bool> IsProjectInformation;

            public static global::System.Func<AlneNex.One.SheetGen.SelectionParameter, bool> IsNotProjectInformation;

            public static readonly ProjectInfoFilterCache Instance = ProjectInfoFilterFactory.clmy();

            /// <summary>
            /// Reads the parameter type through Holder416.bpeh and returns true only for
            /// SelectionParameterType.ProjectInformation.
            /// </summary>
            internal bool IsProjectInfo(AlneNex.One.SheetGen.SelectionParameter parameter)
            {
                return Holder416.bpeh(parameter) == AlneNex.One.SheetGen.SelectionParameterType.ProjectInformation;
            }

            /// <summary>
            /// Exact negation of IsProjectInfo, so every other SelectionParameterType value passes.
            /// </summary>
            internal bool IsNotProjectInfo(AlneNex.One.SheetGen.SelectionParameter parameter)
            {
                return Holder416.bpeh(parameter) != AlneNex.One.SheetGen.SelectionParameterType.ProjectInformation;
            }
        }
    }
    internal static class RevisionFilters
    {
        /// <summary>
        /// Two cached slots for the same revision visibility test.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RevisionFilterCache
        {
            public static global::System.Func<AlneNex.One.SheetGen.RevisionData, bool> RevisionVisibleFilter;

            public static global::System.Func<AlneNex.One.SheetGen.RevisionData, bool> RevisionVisibleSecondFilter;

            public static readonly RevisionFilterCache Instance = RevisionFilterFactory.ckrg();

            /// <summary>
            /// A revision counts as visible when InstanceHolder0915.croe returns true and
            /// RevisionHiddenChecker.chpv returns false. Because &amp;&amp; short-circuits, chpv is
            /// never called for a revision that croe rejects.
            /// </summary>
            internal bool IsRevisionVisible(AlneNex.One.SheetGen.RevisionData revision)
            {
                return InstanceHolder0915.croe(revision) && !RevisionHiddenChecker.chpv(revision);
            }

            /// <summary>
            /// Identical to IsRevisionVisible, kept as the target for RevisionVisibleSecondFilter.
            /// </summary>
            internal bool IsRevisionVisibleCheck(AlneNex.One.SheetGen.RevisionData revision)
            {
                return InstanceHolder0915.croe(revision) && !RevisionHiddenChecker.chpv(revision);
            }
        }
    }
    internal static class EventHandlers
    {
        /// <summary>
        /// Holds one EventHandler delegate so the same object can be used both to subscribe and to
        /// unsubscribe the refresh.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EventHandlerCache
        {
            public static global::System.EventHandler RefreshHandler;

            public static readonly EventHandlerCache Instance = EventHandlerFactory.clam();

            /// <summary>
            /// Ignores sender and event args. It first passes the document that DocumentLookup.bnhs
            /// finds from InstanceHolder0532.bdgj to SingletonHolder0373.bzyz. Only then does it
            /// call DocumentUpdater.bfyk with that same bdgj value and the type TypeResolver.bpoo
            /// resolves from the active view provider. This order puts the first step ahead of the
            /// update.
            /// </summary>
            internal void OnEventRefresh(object sender, global::System.EventArgs e)
            {
                SingletonHolder0373.bzyz(DocumentLookup.bnhs(InstanceHolder0532.bdgj()));
                DocumentUpdater.bfyk(InstanceHolder0532.bdgj(), TypeResolver.bpoo(global::ActiveViewProvider.czrd()));
            }
        }
    }
    internal static class SelectionFilters
    {
        /// <summary>
        /// Maps Revit selection filter elements to SavedSelection models and gives each model's
        /// name as a key.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SavedSelectionCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.SelectionFilterElement, AlneNex.One.ReOrdering.Core.Models.SavedSelection> SavedSelectionCreator;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.SavedSelection, string> SavedSelectionName;

            public static readonly SavedSelectionCache Instance = SavedSelectionFactory.ckzk();

            /// <summary>
            /// Builds a SavedSelection from the value SharedHolder266.bjhu reads from the filter
            /// and the filter's element id converted to a long by ElementIdValueReader.dbyo.
            /// </summary>
            internal AlneNex.One.ReOrdering.Core.Models.SavedSelection CreateSavedSelection(global::Autodesk.Revit.DB.SelectionFilterElement filter)
            {
                return SavedSelectionBuilder.bmnc(SharedHolder266.bjhu(filter), ElementIdValueReader.dbyo(InstanceHolder0943.betq(filter)));
            }

            /// <summary>
            /// Reads the selection's name through SharedInstanceHolder349.bsyy, for ordering or
            /// display.
            /// </summary>
            internal string SavedSelectionNameOf(AlneNex.One.ReOrdering.Core.Models.SavedSelection selection)
            {
                return SharedInstanceHolder349.bsyy(selection);
            }
        }
    }
    internal static partial class CategorySorting
    {
        private static global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.View> cachedViews;

        private static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element> cachedElements;

        /// <summary>
        /// Delegates that group elements by a long id or by family name, flatten category/family
        /// trees, and sort tree children by name. The grouping selectors supply key/list pairs, and
        /// the sort actions replace each node's children with a name-ordered list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CategoryCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.View, bool> ViewInScopeFilter;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementIncluded;

            /// <summary>
            /// Key selector for grouping elements by the long value from ElementLongId.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.Element, long> ElementLongIdSelector;

            /// <summary>
            /// Key of each long-keyed group, and GroupToListSelector below gives its value list,
            /// for building a lookup from grouped elements.
            /// </summary>
            public static global::System.Func<global::System.Linq.IGrouping<long, global::Autodesk.Revit.DB.Element>, long> GroupLongKeySelector;

            public static global::System.Func<global::System.Linq.IGrouping<long, global::Autodesk.Revit.DB.Element>, global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element>> GroupToListSelector;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.CategoryCollection, string> CategoryNameSelector;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.CategoryCollection, global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.Element>> CategoryElementsSelector;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementMatchingA;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementMatchingB;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementMatchingC;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string> BaseElementName;

            /// <summary>
            /// Action suited to List.ForEach over categories; each call re-sorts one category's
            /// children.
            /// </summary>
            public static global::System.Action<AlneNex.One.ReOrdering.Core.Models.InstanceCategory> SortCategoryAction;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string> BaseElementNameAlt;

            public static global::System.Action<AlneNex.One.ReOrdering.Core.Models.InstanceFamily> SortFamilyAction;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsElementInCategoryFilter;

            /// <summary>
            /// Key selector for grouping elements by the name string from ElementFamilyName.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.Element, string> ElementFamilyNameSelector;

            public static global::System.Func<global::System.Linq.IGrouping<string, global::Autodesk.Revit.DB.Element>, string> NameGroupKeySelector;

            public static global::System.Func<global::System.Linq.IGrouping<string, global::Autodesk.Revit.DB.Element>, global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element>> NameGroupToListSelector;

            /// <summary>
            /// Child readers for flattening the category, family and instance tree level by level
            /// with SelectMany.
            /// </summary>
            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.InstanceCategory, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> CategoryChildren;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> BaseChildren;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> BaseChildrenAlt;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, long> ElementLongIdAlt;

            /// <summary>
            /// Identity selector, so the element itself becomes the value paired with its long id.
            /// </summary>
            public static global::System.Func<global::Autodesk.Revit.DB.Element, global::Autodesk.Revit.DB.Element> ElementSelf;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.InstanceCategory, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> CategoryChildrenAlt;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> BaseChildrenB;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement>> BaseChildrenC;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, long> ElementLongIdB;

            public static global::System.Func<global::Autodesk.Revit.DB.Element, global::Autodesk.Revit.DB.Element> ElementSelfAlt;

            /// <summary>
            /// Shared instance whose methods back every delegate field above.
            /// </summary>
            public static readonly CategoryCache Instance = InstanceHolder1605.cjuk();

            /// <summary>
            /// Forwards to ViewScopeChecker.almg to decide whether a view takes part.
            /// </summary>
            internal bool IsViewInScope(global::Autodesk.Revit.DB.View view)
            {
                return global::ViewScopeChecker.almg(view);
            }

            /// <summary>
            /// Passes the element through SingletonHolder176.dcww, then CategorySorting.aiyv, to
            /// get the long grouping key.
            /// </summary>
            internal long ElementLongId(global::Autodesk.Revit.DB.Element element)
            {
                return CategorySorting.aiyv(SingletonHolder176.dcww(element));
            }

            internal long GroupLongKey(global::System.Linq.IGrouping<long, global::Autodesk.Revit.DB.Element> group)
            {
                return GroupLongKeyReader.clha(group);
            }

            internal global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element> GroupToList(global::System.Linq.IGrouping<long, global::Autodesk.Revit.DB.Element> group)
            {
                // ToList copies a group into its own list, so later changes to that list leave the
                // grouping untouched.
                return global::System.Linq.Enumerable.ToList(group);
            }

            internal string CategoryNameOf(AlneNex.One.ReOrdering.Core.Models.CategoryCollection collection)
            {
                return SingletonHolder1774.cbum(collection);
            }

            internal global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.Element> CategoryElementsOf(AlneNex.One.ReOrdering.Core.Models.CategoryCollection collection)
            {
                return SharedInstance052.azme(collection);
            }

            /// <summary>
            /// Reads the category's children, orders them by name and writes the ordered list back
            /// through InstanceHolder3945.ckmu. OrderBy is stable, so children with equal names
            /// keep their earlier order. For example, [B, A1, C, A2], where A1 and A2 are both
            /// named A, becomes [A1, A2, B, C].
            /// </summary>
            internal void SortCategory(AlneNex.One.ReOrdering.Core.Models.InstanceCategory category)
            {
                global::System.Collections.Generic.List<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> children = ChildElementsReader.btyg(category);
                // Reuses the cached key selector. The first call creates it and stores it in
                // BaseElementName.
                global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string> keySelector = BaseElementName;
                if (keySelector == null)
                {
                    // The delegate targets the shared Instance, so every later sort reuses this
                    // one delegate.
                    keySelector = new global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string>(Instance.BaseElementNameOf);
                    BaseElementName = keySelector;
                }
                // ToList materialises the ordering before it is handed to ckmu, so the stored
                // children are a fixed list, not a lazy query over the old one.
                InstanceHolder3945.ckmu(category, global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.OrderBy(children, keySelector)));
            }

            internal string BaseElementNameOf(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return SharedInstanceHolder349.bsyy(element);
            }

            /// <summary>
            /// Same as SortCategory for a family node, with its own cached key selector
            /// BaseElementNameAlt, so family children end up ordered by name.
            /// </summary>
            internal void SortFamily(AlneNex.One.ReOrdering.Core.Models.InstanceFamily family)
            {
                global::System.Collections.Generic.List<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> children = ChildElementsReader.btyg(family);
                global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string> keySelector = BaseElementNameAlt;
                if (keySelector == null)
                {
                    keySelector = new global::System.Func<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement, string>(Instance.BaseFamilyNameOf);
                    BaseElementNameAlt = keySelector;
                }
                InstanceHolder3945.ckmu(family, global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.OrderBy(children, keySelector)));
            }

            internal string BaseFamilyNameOf(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return SharedInstanceHolder349.bsyy(element);
            }

            /// <summary>
            /// Forwards to SheetSlot127.cmhy to decide whether the element belongs in the category
            /// grouping.
            /// </summary>
            internal bool IsElementInCategory(global::Autodesk.Revit.DB.Element element)
            {
                return SheetSlot127.cmhy(element);
            }

            /// <summary>
            /// Reads a value through InstanceHolder2683.bfis and turns it into the string grouping
            /// key with Holder3233.bwxd.
            /// </summary>
            internal string ElementFamilyName(global::Autodesk.Revit.DB.Element element)
            {
                return Holder3233.bwxd(InstanceHolder2683.bfis(element));
            }

            /// <summary>
            /// Reads the key of a name group through SingletonHolder3094.ccft.
            /// </summary>
            internal string NameGroupKeyOf(global::System.Linq.IGrouping<string, global::Autodesk.Revit.DB.Element> group)
            {
                return SingletonHolder3094.ccft(group);
            }

            internal global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element> NameGroupToList(global::System.Linq.IGrouping<string, global::Autodesk.Revit.DB.Element> group)
            {
                return global::System.Linq.Enumerable.ToList(group);
            }

            /// <summary>
            /// All the child readers below call the same ChildElementsReader.btyg. They differ only
            /// so that each cached delegate slot has its own target.
            /// </summary>
            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> CategoryChildrenOf(AlneNex.One.ReOrdering.Core.Models.InstanceCategory category)
            {
                return ChildElementsReader.btyg(category);
            }

            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> BaseChildrenOf(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return ChildElementsReader.btyg(element);
            }

            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> BaseChildrenOfB(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return ChildElementsReader.btyg(element);
            }

            /// <summary>
            /// Long value of the element's id. Two elements share this key only when their ids are
            /// equal, so using it as a dictionary key requires distinct elements.
            /// </summary>
            internal long ElementLongIdOf(global::Autodesk.Revit.DB.Element element)
            {
                return ElementIdValueReader.dbyo(InstanceHolder0943.betq(element));
            }

            /// <summary>
            /// Identity selector that pairs each element with the id key above.
            /// </summary>
            internal global::Autodesk.Revit.DB.Element ElementSelfOf(global::Autodesk.Revit.DB.Element element)
            {
                return element;
            }

            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> CategoryChildrenOfB(AlneNex.One.ReOrdering.Core.Models.InstanceCategory category)
            {
                return ChildElementsReader.btyg(category);
            }

            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> BaseChildrenOfC(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return ChildElementsReader.btyg(element);
            }

            internal global::System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.Base.BaseElement> BaseChildrenOfD(AlneNex.One.ReOrdering.Core.Models.Base.BaseElement element)
            {
                return ChildElementsReader.btyg(element);
            }

            internal long ElementLongIdOfB(global::Autodesk.Revit.DB.Element element)
            {
                return ElementIdValueReader.dbyo(InstanceHolder0943.betq(element));
            }

            internal global::Autodesk.Revit.DB.Element ElementSelfOfB(global::Autodesk.Revit.DB.Element element)
            {
                return element;
            }
        }
    }
    internal static class ReferenceSelectors
    {
        /// <summary>
        /// Maps picked references to element ids by forwarding to SingletonHolder270.ddei.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReferenceIdCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.Reference, global::Autodesk.Revit.DB.ElementId> ReferenceToElementId;

            public static readonly ReferenceIdCache Instance = ReferenceFactory.clsq();

            internal global::Autodesk.Revit.DB.ElementId ReferenceElementId(global::Autodesk.Revit.DB.Reference reference)
            {
                return SingletonHolder270.ddei(reference);
            }
        }

        /// <summary>
        /// Generic version of ReferenceIdCache. Each type argument T gets its own Instance and its
        /// own cached delegate, even though the method never uses T.
        /// </summary>
        [global::System.Serializable]
        private sealed class TypedReferenceIdCache<T>
        {
            public static global::System.Func<global::Autodesk.Revit.DB.Reference, global::Autodesk.Revit.DB.ElementId> ReferenceToElementIdTyped;

            public static readonly TypedReferenceIdCache<T> Instance = new TypedReferenceIdCache<T>();

            internal global::Autodesk.Revit.DB.ElementId ReferenceElementIdTyped(global::Autodesk.Revit.DB.Reference reference)
            {
                return SingletonHolder270.ddei(reference);
            }
        }
    }
    internal static class ElementSelectionFilters
    {
        /// <summary>
        /// Revit selection filter for interactive picking. An element is allowed when the supplied
        /// predicate accepts it.
        /// </summary>
        internal class PredicateSelectionFilter : global::Autodesk.Revit.UI.Selection.ISelectionFilter
        {
            /// <summary>
            /// Never null after construction, because a null argument is replaced with an
            /// accept-all predicate.
            /// </summary>
            private readonly global::System.Func<global::Autodesk.Revit.DB.Element, bool> allowElement;

            /// <summary>
            /// A null predicate is replaced by AllowAllCache.AlwaysAllow, whose delegate is created
            /// once and stored in AllowAllPredicate. So new PredicateSelectionFilter(null) accepts
            /// every element.
            /// </summary>
            public PredicateSelectionFilter(global::System.Func<global::Autodesk.Revit.DB.Element, bool> allow)
            {
                allowElement = allow ?? (AllowAllCache.AllowAllPredicate ?? (AllowAllCache.AllowAllPredicate = new global::System.Func<global::Autodesk.Revit.DB.Element, bool>(AllowAllCache.Instance.AlwaysAllow)));
            }

            /// <summary>
            /// Hands the stored predicate and the element to InstanceHolder2445.ckay, and ckay's
            /// result decides whether the element can be picked.
            /// </summary>
            public bool AllowElement(global::Autodesk.Revit.DB.Element elem)
            {
                return InstanceHolder2445.ckay(allowElement, elem);
            }

            /// <summary>
            /// Returns false for every reference, so only whole elements accepted by AllowElement
            /// can be picked.
            /// </summary>
            public bool AllowReference(global::Autodesk.Revit.DB.Reference reference, global::Autodesk.Revit.DB.XYZ position)
            {
                return default(bool);
            }

            /// <summary>
            /// Holds the shared accept-all predicate that the constructor falls back to.
            /// </summary>
            [global::System.Serializable]
            internal sealed class AllowAllCache
            {
                public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> AllowAllPredicate;

                public static readonly AllowAllCache Instance = IconCacheHolder.cyyk();

                /// <summary>
                /// Accepts any element, including null.
                /// </summary>
                internal bool AlwaysAllow(global::Autodesk.Revit.DB.Element element)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Per-type element test. Each type argument T gets its own Instance and its own cached
        /// IsTypeMatch delegate.
        /// </summary>
        [global::System.Serializable]
        private sealed class TypeMatchCache<T>
        {
            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsTypeMatch;

            public static readonly TypeMatchCache<T> Instance = new TypeMatchCache<T>();

            /// <summary>
            /// The is check is true for T and its subclasses and false for null. For example,
            /// TypeMatchCache&lt;Wall&gt; accepts a Wall and rejects a Floor.
            /// </summary>
            internal bool IsOfType(global::Autodesk.Revit.DB.Element element)
            {
                return element is T;
            }
        }
    }
    internal static class ExceptionReporting
    {
        /// <summary>
        /// Delegates used while applying detail numbers to viewports: an id key for each assignment
        /// and an error reporter for failed updates.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DetailNumberCache
        {
            public static global::System.Func<ViewportAssignment, long> RcLongIdSelector;

            public static global::System.Action<global::System.Exception> DetailErrorReporter;

            public static readonly DetailNumberCache Instance = SheetSlot49.cmbu();

            /// <summary>
            /// Reads the assignment's element id through ElementIdReader.btgj and turns it into a
            /// long with ElementIdValueReader.dbyo.
            /// </summary>
            internal long RcLongId(ViewportAssignment assignment)
            {
                return ElementIdValueReader.dbyo(ElementIdReader.btgj(assignment));
            }

            /// <summary>
            /// Logs the exception through Holder1654.LogError, with the caller context from
            /// CallerContext.bkat, a fixed source path and the method name
            /// ExecuteDetailNumberTransaction. The exception is not rethrown, so the caller
            /// continues after it is logged.
            /// </summary>
            internal void ReportDetailError(global::System.Exception exception)
            {
                Holder1654.LogError(global::CallerContext.bkat(), exception, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\ReOrdering\\ReOrdering.Core\\Utils\\ViewportDetailNumber\\ViewportDetailNumberApplicator.cs", "ExecuteDetailNumberTransaction");
            }
        }
    }
    internal static class ViewportFilters
    {
        /// <summary>
        /// Viewport selectors, a name filter for assignments and a string comparison for sorting
        /// names.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewportCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.Viewport, global::Autodesk.Revit.DB.ElementId> ViewportIdSelector;

            public static global::System.Func<ViewportAssignment, bool> HasNoNameFilter;

            public static global::System.Func<global::Autodesk.Revit.DB.Viewport, global::Autodesk.Revit.DB.ElementId> ViewportIdSelectorB;

            /// <summary>
            /// Comparison suited to List.Sort over names, bound to CompareNames.
            /// </summary>
            public static global::System.Comparison<string> NameComparison;

            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.Instance, bool> InstanceFilter;

            public static global::System.Func<global::Autodesk.Revit.DB.Viewport, bool> ViewportFilter;

            public static readonly ViewportCache Instance = ViewportCacheFactory.chkv();

            /// <summary>
            /// Reads the viewport's element id through InstanceHolder0943.betq. ViewportIdOfB does
            /// the same for the second slot.
            /// </summary>
            internal global::Autodesk.Revit.DB.ElementId ViewportIdOf(global::Autodesk.Revit.DB.Viewport viewport)
            {
                return InstanceHolder0943.betq(viewport);
            }

            /// <summary>
            /// Applies the same negated Singleton107.ciiu test as
            /// DuplicateGroupingCache.IsNameNotEmpty, to the name that NameReader.bpvr reads from
            /// the assignment.
            /// </summary>
            internal bool HasNoName(ViewportAssignment assignment)
            {
                return !Singleton107.ciiu(NameReader.bpvr(assignment));
            }

            internal global::Autodesk.Revit.DB.ElementId ViewportIdOfB(global::Autodesk.Revit.DB.Viewport viewport)
            {
                return InstanceHolder0943.betq(viewport);
            }

            /// <summary>
            /// Forwards both names to the global StringComparer.ajaw helper. The sign of the result
            /// sets the order when used with List.Sort.
            /// </summary>
            internal int CompareNames(string first, string second)
            {
                return global::StringComparer.ajaw(first, second);
            }
        }
    }
    internal static class DuplicateGrouping
    {
        /// <summary>
        /// Delegates for finding viewport assignments that share a name: group assignments by name,
        /// keep groups with more than one member, then read element ids from them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DuplicateGroupingCache
        {
            public static global::System.Func<ViewportAssignment, long> RcLongValueSelector;

            /// <summary>
            /// Name key for grouping assignments, read through NameReader.bpvr.
            /// </summary>
            public static global::System.Func<ViewportAssignment, string> RcNameKey;

            public static global::System.Func<global::System.Linq.IGrouping<string, ViewportAssignment>, bool> HasDuplicatesFilter;

            public static global::System.Func<ViewportAssignment, global::Autodesk.Revit.DB.ElementId> RcElementId;

            public static global::System.Func<string, bool> IsNameNotEmptyFilter;

            public static readonly DuplicateGroupingCache Instance = InstanceHolder49.cjls();

            internal long RcLongValue(ViewportAssignment assignment)
            {
                return ElementIdValueReader.dbyo(ElementIdReader.btgj(assignment));
            }

            internal string RcNameValue(ViewportAssignment assignment)
            {
                return NameReader.bpvr(assignment);
            }

            /// <summary>
            /// True only when a group holds two or more assignments. A group of 1 yields false and
            /// a group of 2 yields true.
            /// </summary>
            internal bool HasDuplicates(global::System.Linq.IGrouping<string, ViewportAssignment> group)
            {
                return global::System.Linq.Enumerable.Count(group) > 1;
            }

            /// <summary>
            /// Element id of the assignment, read through ElementIdReader.btgj without converting
            /// it to a long.
            /// </summary>
            internal global::Autodesk.Revit.DB.ElementId RcElementIdOf(ViewportAssignment assignment)
            {
                return ElementIdReader.btgj(assignment);
            }

            /// <summary>
            /// Negated Singleton107.ciiu test on a name, for dropping names before grouping.
            /// </summary>
            internal bool IsNameNotEmpty(string name)
            {
                return !Singleton107.ciiu(name);
            }
        }
    }
    internal static class FabricationFilters
    {
        /// <summary>
        /// Filters for fabrication geometry and dimension definitions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FabricationFilterCache
        {
            public static global::System.Func<AlneNex.One.ReOrdering.Core.Models.ElementPolygon, bool> HasPositiveLength;

            public static global::System.Func<global::Autodesk.Revit.DB.FabricationDimensionDefinition, bool> IsDimensionTypeOne;

            public static readonly FabricationFilterCache Instance = FabricationFilterFactory.ckww();

            /// <summary>
            /// Reads the length as a long through LengthReader.clxa. Any value other than 0 passes:
            /// 0 is rejected and 12 is accepted.
            /// </summary>
            internal bool HasPositiveLengthCheck(AlneNex.One.ReOrdering.Core.Models.ElementPolygon polygon)
            {
                return LengthReader.clxa(polygon) != 0L;
            }

            /// <summary>
            /// Reads the dimension type through SheetSlot275.cmtp and accepts only
            /// FabricationDimensionType.Option.
            /// </summary>
            internal bool IsDimensionTypeMatch(global::Autodesk.Revit.DB.FabricationDimensionDefinition definition)
            {
                return SheetSlot275.cmtp(definition) == global::Autodesk.Revit.DB.FabricationDimensionType.Option;
            }
        }
    }
    internal static partial class PointConversions
    {
        /// <summary>
        /// Holds the selector that converts Revit XYZ points to Point3D.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PointConversionCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.XYZ, AlneNex.One.GeometryLibrary.Point.Point3D> ToPoint3DSelector;

            public static readonly PointConversionCache Instance = UnpinCache.dagq();

            /// <summary>
            /// Forwards to ajbl on the enclosing partial PointConversions class, so the conversion
            /// rule lives there.
            /// </summary>
            internal AlneNex.One.GeometryLibrary.Point.Point3D ToPoint3D(global::Autodesk.Revit.DB.XYZ point)
            {
                return PointConversions.ajbl(point);
            }
        }
    }
    internal static partial class LevelComparers
    {
        /// <summary>
        /// Comparisons for sorting Revit levels and P2RFALevel models, plus a cached level
        /// predicate.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LevelComparerCache
        {
            public static global::System.Func<global::Autodesk.Revit.DB.Element, bool> IsLevelFilter;

            public static global::System.Comparison<global::Autodesk.Revit.DB.Level> CompareLevels;

            public static global::System.Comparison<AlneNex.One.PointKit.Models.P2RFALevel> CompareP2RFALevels;

            public static readonly LevelComparerCache Instance = LevelComparerFactory.chlv();

            /// <summary>
            /// Reads one value from each level with SharedHolder266.bjhu and compares the two with
            /// ComparisonHelper.bgiw. The sign of the result orders the pair in List.Sort.
            /// </summary>
            internal int CompareLevelsOf(global::Autodesk.Revit.DB.Level first, global::Autodesk.Revit.DB.Level second)
            {
                return ComparisonHelper.bgiw(SharedHolder266.bjhu(first), SharedHolder266.bjhu(second));
            }

            /// <summary>
            /// Same comparison for P2RFALevel models, using the values InstanceHolder2574.ckby
            /// reads from each.
            /// </summary>
            internal int CompareP2RFALevelsOf(AlneNex.One.PointKit.Models.P2RFALevel first, AlneNex.One.PointKit.Models.P2RFALevel second)
            {
                return ComparisonHelper.bgiw(InstanceHolder2574.ckby(first), InstanceHolder2574.ckby(second));
            }
        }
    }
    internal static class ParameterGroupFilters
    {
        private static string cachedFirstText;

        private static string cachedSecondText;

        private static string cachedThirdText;

        /// <summary>
        /// Holds the parameter-group predicate for filtering lists by group type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParameterGroupFilterCache
        {
            public static global::System.Func<AlneNex.One.ParaManager.Models.ParameterGroup, bool> IsGroupAllowedFilter;

            public static readonly ParameterGroupFilterCache Instance = ParameterGroupFilterFactory.clwi();

            /// <summary>
            /// Reads the group type through ParameterGroupTypeReader.ckri and rejects the values 2
            /// and 3. Every other value, including 0 and 1, passes.
            /// </summary>
            internal bool IsGroupAllowed(AlneNex.One.ParaManager.Models.ParameterGroup group)
            {
                return ParameterGroupTypeReader.ckri(group) != 2 && ParameterGroupTypeReader.ckri(group) != 3;
            }
        }
    }
    internal static class WorksheetFilters
    {
        /// <summary>
        /// Finds worksheets in an XlsIO workbook by name, so lookups work regardless of sheet
        /// position.
        /// </summary>
        [global::System.Serializable]
        internal sealed class WorksheetFilterCache
        {
            public static global::System.Func<global::Syncfusion.XlsIO.IWorksheet, bool> IsOptionsSheet;

            public static global::System.Func<global::Syncfusion.XlsIO.IWorksheet, bool> IsParamTypesSheet;

            public static readonly WorksheetFilterCache Instance = InstanceHolder2945.ckew();

            /// <summary>
            /// Reads a value from the sheet through DrawingOptions.cwpb and asks
            /// Singleton258.IsPropertyNamed whether it matches the literal Options.
            /// </summary>
            internal bool IsOptionsSheetOf(global::Syncfusion.XlsIO.IWorksheet sheet)
            {
                return Singleton258.IsPropertyNamed(DrawingOptions.cwpb(sheet), "Options");
            }

            /// <summary>
            /// Same test against the literal ParamTypes, picking the sheet for parameter types.
            /// </summary>
            internal bool IsParamTypesSheetOf(global::Syncfusion.XlsIO.IWorksheet sheet)
            {
                return Singleton258.IsPropertyNamed(DrawingOptions.cwpb(sheet), "ParamTypes");
            }
        }
    }
}
