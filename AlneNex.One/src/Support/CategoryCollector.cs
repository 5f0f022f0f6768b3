/*
 * Keeps one shared set of category lists and per-category element caches for a model filtering
 * tool, and answers queries about the whole document or the current view. A static constructor
 * builds three fixed tables: top-level category entries, container entries and sub-category groups
 * keyed by a parent id, each tagged with one or more board words. Instance methods query the model
 * through `document` and drop elements whose size value is at most 1.0E-4. The results are stored
 * in static fields, so every instance reads and writes the same caches. View-based caches are
 * valid only while the current view's id matches a stored id, and `Reset` sets those ids back to
 * -1 to force a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Services;
using AlneNex.One.OneFilter.CommonLibrary;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.ContainsFeature.Models;

namespace Support
{
	internal partial class CategoryCollector
	{
		/// <summary>
		/// Category entries for the whole active document, built lazily by
		/// `GetCategoriesInActiveDoc`; static, so the constructor leaves them alone and only
		/// `Reset` touches them.
		/// </summary>
		private static List<ICategoryViewModel> activeDocCategories;

		/// <summary>
		/// Category entries for the current view, valid only while the view id equals
		/// `activeViewIdForCategories`; can still be null when `GetCategoriesInActiveView` returns
		/// early.
		/// </summary>
		private static List<ICategoryViewModel> activeViewCategories;

		/// <summary>
		/// Whole-document element cache keyed by category; the constructor replaces it with an
		/// empty map, so making a new collector drops what an earlier instance cached.
		/// </summary>
		private static Dictionary<BuiltInCategory, IList<Element>> elementsByCategory;

		/// <summary>
		/// Element cache for the current view, keyed by category; its lists are trusted only while
		/// `activeViewIdForElements` matches the view.
		/// </summary>
		private static Dictionary<BuiltInCategory, IList<Element>> activeViewElementsByCategory;

		/// <summary>
		/// Id value of the view that `activeViewCategories` was built for; -1 means nothing is
		/// cached.
		/// </summary>
		private static long activeViewIdForCategories;

		/// <summary>
		/// Id value of the view used for the last rebuild of any entry in
		/// `activeViewElementsByCategory`. It is one value for all categories and is overwritten
		/// whenever any category is rebuilt.
		/// </summary>
		private static long activeViewIdForElements;

		/// <summary>
		/// Shared instance slot, set from outside through `Instance`. Nothing in this class assigns
		/// it.
		/// </summary>
		private static CategoryCollector instance;

		/// <summary>
		/// Fixed top-level category entries, built once by the static constructor and handed out by
		/// reference through `Categories`.
		/// </summary>
		private static readonly List<ICategoryViewModel> categories;

		/// <summary>
		/// Fixed container entries; unlike `categories`, each one also gets a metadata value from
		/// its own source.
		/// </summary>
		private static readonly List<ICategoryViewModel> containersCategories;

		/// <summary>
		/// Sub-category groups keyed by a parent category id value. They are passed to the
		/// flattening step that builds the document and view lists.
		/// </summary>
		private static readonly Dictionary<long, List<ICategoryViewModel>> subCategories;

		private readonly Document document;
		/// <summary>
		/// Stores the document and starts both element caches empty, then runs `Initialize` last,
		/// after the maps are fresh.
		/// </summary>
		public CategoryCollector(Document doc)
		{
			document = doc;
			elementsByCategory = new Dictionary<BuiltInCategory, IList<Element>>();
			activeViewElementsByCategory = new Dictionary<BuiltInCategory, IList<Element>>();
			Initialize();
		}

		/// <summary>
		/// Settable with no guard, so whoever assigns it decides which collector the rest of the
		/// tool shares.
		/// </summary>
		internal static CategoryCollector Instance
		{
			get
			{
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		/// <summary>
		/// Returns the static list itself, so a caller that changes it changes it for every
		/// instance.
		/// </summary>
		public List<ICategoryViewModel> ContainersCategories
		{
			get
			{
				return containersCategories;
			}
		}

		/// <summary>
		/// Same shared list that `GetCategoriesOfElements` searches for parent entries. Edits here
		/// change those lookups.
		/// </summary>
		public List<ICategoryViewModel> Categories
		{
			get
			{
				return categories;
			}
		}

		/// <summary>
		/// Categories the flattening step finds that are no model categories.
		/// </summary>
		public List<Category> UnsupportedCategories { get; } = new List<Category>();

		/// <summary>
		/// Fills the fresh whole-document cache with the elements of each container type (written
		/// from its callers: the constructor, after the maps are made, and the Contains tab before
		/// it reads the containers).
		/// </summary>
		public void Initialize()
		{
			foreach (ICategoryViewModel container in containersCategories)
			{
				GetElementsOfCategory((BuiltInCategory)container.CategoryId);
			}
		}

		/// <summary>
		/// The Contains tab's window closes: the shared caches are emptied.
		/// </summary>
		public void Dispose()
		{
			Reset();
		}

		public Dictionary<long, List<ICategoryViewModel>> SubCategories
		{
			get
			{
				return subCategories;
			}
		}

		/// <summary>
		/// Adds each given word to a new list, in argument order; with no words the list is returned as
		/// created.
		/// </summary>
		private static List<string> CreateBoardWords(params string[] words)
		{
			List<string> boardWords = new List<string>();
			foreach (string word in words)
			{
				boardWords.Add(word);
			}
			return boardWords;
		}

		/// <summary>
		/// Makes a category entry, gives it the id value and binds the board-word list built from
		/// `words`. The static tables are built entirely from this helper.
		/// </summary>
		private static CategoryViewModel CreateCategory(long categoryId, params string[] words)
		{
			CategoryViewModel category = new CategoryViewModel();
			category.CategoryId = categoryId;
			category.CategoryType = CreateBoardWords(words);
			return category;
		}

		/// <summary>
		/// Runs once per process before first use, and fills all three tables in a fixed order.
		/// Each entry pairs a category id value with its board words; an entry with several words,
		/// such as "1", "2", carries all of them.
		/// </summary>
		static CategoryCollector()
		{
			// -1 marks "no view cached", so the first view-based query always rebuilds.
			activeViewIdForCategories = -1L;
			activeViewIdForElements = -1L;
			List<ICategoryViewModel> list = new List<ICategoryViewModel>();
			list.Add(CreateCategory(-2008013L, "3"));
			list.Add(CreateCategory(-2000267L, "7"));
			list.Add(CreateCategory(-2008126L, "4"));
			list.Add(CreateCategory(-2008150L, "4"));
			list.Add(CreateCategory(-2008130L, "4"));
			list.Add(CreateCategory(-2001000L, "1"));
			list.Add(CreateCategory(-2000038L, "1"));
			list.Add(CreateCategory(-2000100L, "1", "2"));
			list.Add(CreateCategory(-2008081L, "4"));
			list.Add(CreateCategory(-2008128L, "4"));
			list.Add(CreateCategory(-2008149L, "4"));
			list.Add(CreateCategory(-2008132L, "4"));
			list.Add(CreateCategory(-2000170L, "1"));
			list.Add(CreateCategory(-2000340L, "1"));
			list.Add(CreateCategory(-2000171L, "1"));
			list.Add(CreateCategory(-2008083L, "4"));
			list.Add(CreateCategory(-2000023L, "1"));
			list.Add(CreateCategory(-2008016L, "3"));
			list.Add(CreateCategory(-2008010L, "3"));
			list.Add(CreateCategory(-2008123L, "3"));
			list.Add(CreateCategory(-2008124L, "3"));
			list.Add(CreateCategory(-2008160L, "3"));
			list.Add(CreateCategory(-2008000L, "3"));
			list.Add(CreateCategory(-2008015L, "3"));
			list.Add(CreateCategory(-2008037L, "4"));
			list.Add(CreateCategory(-2001040L, "4"));
			list.Add(CreateCategory(-2001060L, "4"));
			list.Add(CreateCategory(-2001370L, "1"));
			list.Add(CreateCategory(-2008085L, "4"));
			list.Add(CreateCategory(-2008020L, "3"));
			list.Add(CreateCategory(-2008050L, "5"));
			list.Add(CreateCategory(-2000032L, "1", "2"));
			list.Add(CreateCategory(-2000080L, "1"));
			list.Add(CreateCategory(-2001100L, "1"));
			list.Add(CreateCategory(-2000151L, "7"));
			list.Add(CreateCategory(-2008087L, "4"));
			list.Add(CreateCategory(-2001120L, "1", "4"));
			list.Add(CreateCategory(-2000051L, "7"));
			list.Add(CreateCategory(-2001140L, "1", "3", "5"));
			list.Add(CreateCategory(-2003400L, "7"));
			list.Add(CreateCategory(-2008212L, "4"));
			list.Add(CreateCategory(-2008193L, "3", "5"));
			list.Add(CreateCategory(-2008203L, "3", "4", "5"));
			list.Add(CreateCategory(-2008232L, "1", "3", "4"));
			list.Add(CreateCategory(-2008231L, "7"));
			list.Add(CreateCategory(-2008208L, "5"));
			list.Add(CreateCategory(-2008228L, "3"));
			list.Add(CreateCategory(-2000095L, "7"));
			list.Add(CreateCategory(-2008077L, "4"));
			list.Add(CreateCategory(-2001180L, "1"));
			list.Add(CreateCategory(-2006131L, "6"));
			list.Add(CreateCategory(-2000269L, "7"));
			list.Add(CreateCategory(-2008055L, "5"));
			list.Add(CreateCategory(-2008049L, "5"));
			list.Add(CreateCategory(-2008122L, "5"));
			list.Add(CreateCategory(-2008161L, "5"));
			list.Add(CreateCategory(-2008044L, "5"));
			list.Add(CreateCategory(-2001360L, "1"));
			list.Add(CreateCategory(-2001160L, "1"));
			list.Add(CreateCategory(-2008234L, "1", "3", "5"));
			list.Add(CreateCategory(-2000126L, "1"));
			list.Add(CreateCategory(-2001220L, "1"));
			list.Add(CreateCategory(-2000180L, "1", "2"));
			list.Add(CreateCategory(-2008079L, "4"));
			list.Add(CreateCategory(-2000996L, "1", "2"));
			list.Add(CreateCategory(-2001350L, "1"));
			list.Add(CreateCategory(-2008099L, "5"));
			list.Add(CreateCategory(-2000120L, "1", "2"));
			list.Add(CreateCategory(-2009003L, "2"));
			list.Add(CreateCategory(-2001327L, "2"));
			list.Add(CreateCategory(-2001330L, "2"));
			list.Add(CreateCategory(-2009030L, "2"));
			list.Add(CreateCategory(-2009017L, "2"));
			list.Add(CreateCategory(-2009016L, "2"));
			list.Add(CreateCategory(-2001300L, "2"));
			list.Add(CreateCategory(-2001320L, "2"));
			list.Add(CreateCategory(-2009009L, "2"));
			list.Add(CreateCategory(-2009000L, "2"));
			list.Add(CreateCategory(-2009060L, "2"));
			list.Add(CreateCategory(-2001354L, "2"));
			list.Add(CreateCategory(-2001336L, "2"));
			list.Add(CreateCategory(-2006274L, "2", "6"));
			list.Add(CreateCategory(-2008075L, "1"));
			list.Add(CreateCategory(-2000011L, "1", "2"));
			list.Add(CreateCategory(-2000014L, "1"));
			list.Add(CreateCategory(-2008039L, "4"));
			list.Add(CreateCategory(-2001260L, "1"));
			list.Add(CreateCategory(-2006130L, "6"));
			list.Add(CreateCategory(-2006138L, "6"));
			list.Add(CreateCategory(-2006135L, "6"));
			list.Add(CreateCategory(-2006241L, "6"));
			list.Add(CreateCategory(-2006133L, "6"));
			list.Add(CreateCategory(-2001049L, "7"));
			list.Add(CreateCategory(-2006271L, "7"));
			list.Add(CreateCategory(-2001055L, "7"));
			list.Add(CreateCategory(-2001043L, "7"));
			list.Add(CreateCategory(-2001036L, "7"));
			list.Add(CreateCategory(-2001046L, "7"));
			list.Add(CreateCategory(-2001058L, "7"));
			list.Add(CreateCategory(-2001039L, "7"));
			list.Add(CreateCategory(-2001052L, "7"));
			list.Add(CreateCategory(-2006261L, "6"));
			// The table is published only after every entry is added, so no reader can see it half
			// built.
			categories = list;
			// Container entries are built from a `BuiltInCategory` plus words through
			// the entry's constructor, then given a name; each container draws that name from a different
			// source.
			List<ICategoryViewModel> containers = new List<ICategoryViewModel>();
			CategoryViewModel container = new CategoryViewModel((BuiltInCategory)(-2003200L), CreateBoardWords("7"));
			container.Name = StaticHolder3232.cogy();
			containers.Add(container);
			container = new CategoryViewModel((BuiltInCategory)(-2000160L), CreateBoardWords("1"));
			container.Name = CategoryColorSource.bmzh();
			containers.Add(container);
			// This id value is also a top-level entry in `categories` and a key in the
			// sub-category map, so it appears in three tables.
			container = new CategoryViewModel((BuiltInCategory)(-2003400L), CreateBoardWords("7"));
			container.Name = InstanceHolder0463.bepn();
			containers.Add(container);
			container = new CategoryViewModel((BuiltInCategory)(-2003600L), CreateBoardWords("7"));
			container.Name = SharedInstance003.azhz();
			containers.Add(container);
			// This container's category comes from a call rather than a literal, so it is fixed
			// only when the static constructor runs.
			BuiltInCategory builtInCategory = ContainerCategories.Zone;
			container = new CategoryViewModel(builtInCategory, CreateBoardWords("7"));
			container.Name = CategoryTransparencySource.dbug();
			containers.Add(container);
			container = new CategoryViewModel((BuiltInCategory)(-2006000L), CreateBoardWords("7"));
			container.Name = Holder1834.cddo();
			containers.Add(container);
			containersCategories = containers;
			// Each group is built in a fresh list and stored under its parent id value with
			// `Add`. A new list is taken for every group so groups never
			// share entries.
			Dictionary<long, List<ICategoryViewModel>> subCategoryMap = new Dictionary<long, List<ICategoryViewModel>>();
			List<ICategoryViewModel> subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2003415L, "7"));
			subCategoryList.Add(CreateCategory(-2003412L, "7"));
			subCategoryList.Add(CreateCategory(-2003414L, "7"));
			subCategoryList.Add(CreateCategory(-2003417L, "7"));
			subCategoryList.Add(CreateCategory(-2003413L, "7"));
			subCategoryList.Add(CreateCategory(-2003411L, "7"));
			subCategoryList.Add(CreateCategory(-2003416L, "7"));
			subCategoryList.Add(CreateCategory(-2003403L, "7"));
			subCategoryMap.Add(-2003400L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2001392L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2000898L, "1", "2"));
			subCategoryMap.Add(-2000032L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2000066L, "7"));
			subCategoryList.Add(CreateCategory(-2000831L, "7"));
			subCategoryMap.Add(-2000051L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2006265L, "6"));
			subCategoryList.Add(CreateCategory(-2006263L, "6"));
			subCategoryMap.Add(-2006261L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2000181L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2000182L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2000997L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2003500L, "1", "2"));
			subCategoryMap.Add(-2000011L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2001390L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2001391L, "1", "2"));
			subCategoryList.Add(CreateCategory(-2001393L, "1", "2"));
			subCategoryMap.Add(-2000035L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2000995L, "2"));
			subCategoryMap.Add(-2001320L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2000952L, "1"));
			subCategoryMap.Add(-2000126L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2006203L, "6"));
			subCategoryList.Add(CreateCategory(-2006204L, "6"));
			subCategoryList.Add(CreateCategory(-2006202L, "6"));
			subCategoryList.Add(CreateCategory(-2006205L, "6"));
			subCategoryMap.Add(-2006130L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2006245L, "6"));
			subCategoryList.Add(CreateCategory(-2006246L, "6"));
			subCategoryList.Add(CreateCategory(-2006248L, "6"));
			subCategoryList.Add(CreateCategory(-2006134L, "6"));
			subCategoryList.Add(CreateCategory(-2006137L, "6"));
			subCategoryMap.Add(-2006241L, subCategoryList);
			subCategoryList = new List<ICategoryViewModel>();
			subCategoryList.Add(CreateCategory(-2006221L, "6"));
			subCategoryList.Add(CreateCategory(-2006219L, "6"));
			subCategoryList.Add(CreateCategory(-2006225L, "6"));
			subCategoryList.Add(CreateCategory(-2006136L, "6"));
			subCategoryList.Add(CreateCategory(-2006132L, "6"));
			subCategoryList.Add(CreateCategory(-2006229L, "6"));
			subCategoryMap.Add(-2006131L, subCategoryList);
			subCategories = subCategoryMap;
		}

		/// <summary>
		/// Passes each cached collection that exists to its helper, then puts both view ids back to
		/// -1. The view-based caches then miss even if the same view is still active.
		/// </summary>
		public void Reset()
		{
			if (activeDocCategories != null)
			{
				activeDocCategories.Resest();
			}
			if (activeViewCategories != null)
			{
				activeViewCategories.Resest();
			}
			if (elementsByCategory != null)
			{
				elementsByCategory.Clear();
			}
			if (activeViewElementsByCategory != null)
			{
				activeViewElementsByCategory.Clear();
			}
			activeViewIdForCategories = -1L;
			activeViewIdForElements = -1L;
		}

		/// <summary>
		/// Returns cached elements of one category in the whole document, or queries them, drops
		/// tiny ones and caches the result. A cached empty list counts as a miss, so a category
		/// with no elements is queried again on every call.
		/// </summary>
		public IList<Element> GetElementsOfCategory(BuiltInCategory cat)
		{
			// All three checks must pass: the key is present, its value is not null and it has at
			// least one element.
			if (elementsByCategory.ContainsKey(cat) && elementsByCategory[cat] != null && System.Linq.Enumerable.Any(elementsByCategory[cat]))
			{
				// The cached list itself is returned, not a copy, so changes made by the caller
				// show up in later calls.
				return elementsByCategory[cat];
			}
			// The key is removed before the new list is stored under it,
			// so a stale or empty entry never sits beside the new one.
			elementsByCategory.Remove(cat);
			// Builds a whole-document collector from `document` and narrows it to `cat`. The
			// view-based method differs only in building the collector from the view id.
			List<Element> list = new FilteredElementCollector(document).OfCategory(cat).WhereElementIsNotElementType().ToElements().ToList();
			// Size rule: a spatial element (room, area, space) whose area is 1.0E-4 or less is
			// dropped; other elements have no area and stay. With values 0.00005, 0.0001 and
			// 0.0002, the first two go and 0.0002 stays. The `Any` check skips the removal pass
			// when nothing qualifies.
			if (System.Linq.Enumerable.Any(list, (Element a) => (a as SpatialElement)?.Area <= 1.0E-4))
			{
				list.RemoveAll((Element a) => (a as SpatialElement)?.Area <= 1.0E-4);
			}
			elementsByCategory.Add(cat, list);
			return list;
		}

		/// <summary>
		/// Groups the given elements by category and makes one new entry per category, holding that
		/// category's elements. Board words come from whichever top-level entry lists the category
		/// among its sub-categories.
		/// </summary>
		public IList<ICategoryViewModel> GetCategoriesOfElements(IEnumerable<Element> elements)
		{
			List<ICategoryViewModel> list = new List<ICategoryViewModel>();
			// Null or empty input returns a new empty list, never null.
			if (elements == null || !System.Linq.Enumerable.Any(elements))
			{
				return list;
			}
			// Elements with no category are skipped. Grouping uses the comparer from
			// `ElementIdEquality.CategoryComparer`, so two `Category` objects that it treats as equal
			// fall into one group even if they are different instances.
			Dictionary<Category, List<Element>>.Enumerator enumerator = (System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.GroupBy(System.Linq.Enumerable.Where(elements, (Element e) => e.Category != null), (Element e) => e.Category, ElementIdEquality.CategoryComparer), (IGrouping<Category, Element> w) => w.Key, (IGrouping<Category, Element> l) => System.Linq.Enumerable.ToList(l))).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<Category, List<Element>> current = enumerator.Current;
					// Takes the first top-level entry that has a sub-category with the same id
					// value that is not custom. If two parents list the same sub-category, the
					// earlier one in `Categories` wins. This reads each entry's own
					// `SubCategories`, not the static sub-category map.
					ICategoryViewModel categoryViewModel = System.Linq.Enumerable.FirstOrDefault(Categories, (ICategoryViewModel c) => c.SubCategories != null && c.SubCategories.Any((ICategoryViewModel sc) => sc.CategoryId == current.Key.Id.IntegerValue && !sc.IsCustomCategory));
					// With no parent found, the shared `CategoryElementFlattening.General` list is used.
					// Otherwise the words come from the parent through
					// its `CategoryType`, so a sub-category listed under a parent
					// inherits that parent's tagging.
					List<string> relatedBoardWords = (categoryViewModel == null) ? CategoryElementFlattening.General : categoryViewModel.CategoryType;
					// A group whose word list is null gets no entry in the result.
					if (relatedBoardWords != null)
					{
						// The new entry is made from the group's category id value, so it stands
						// for the element's own category rather than its parent.
						CategoryViewModel categoryViewModel2 = new CategoryViewModel((BuiltInCategory)current.Key.Id.Value, relatedBoardWords);
						categoryViewModel2.Name = current.Key.Name;
						categoryViewModel2.ContainElement = current.Value;
						list.Add(categoryViewModel2);
					}
				}
			}
			finally
			{
				// The enumerator is a struct driven by hand, so it is disposed in `finally` even
				// if building an entry throws part way through.
				enumerator.Dispose();
			}
			return list;
		}

		/// <summary>
		/// Same as `GetElementsOfCategory`, but limited to the active view. A cached list is also
		/// rejected when the active view's id differs from the stored id.
		/// </summary>
		public IList<Element> GetElementsOfCategoryInActiveView(BuiltInCategory cat)
		{
			// Starts from the document's active view and then tries a second source. If that call
			// throws, the error is ignored and the first view is kept.
			View activeView = document.ActiveView;
			try
			{
				activeView = document.GetActiveUIDocument().GetActiveView();
			}
			catch (Exception)
			{
			}
			// A hit needs a non-null, non-empty list and the same view id. Switching views makes
			// every category miss, and the first rebuild stores the new id.
			if (activeViewElementsByCategory.ContainsKey(cat) && activeViewElementsByCategory[cat] != null && System.Linq.Enumerable.Any(activeViewElementsByCategory[cat]) && activeView.Id.Value == activeViewIdForElements)
			{
				return activeViewElementsByCategory[cat];
			}
			activeViewElementsByCategory.Remove(cat);
			// The id is stored before the query runs. Categories cached under the old view then
			// pass the id check too, because the id is shared by all categories.
			activeViewIdForElements = activeView.Id.Value;
			List<Element> list = new FilteredElementCollector(document, activeView.Id).OfCategory(cat).WhereElementIsNotElementType().ToElements().ToList();
			if (System.Linq.Enumerable.Any(list, (Element a) => (a as SpatialElement)?.Area <= 1.0E-4))
			{
				list.RemoveAll((Element a) => (a as SpatialElement)?.Area <= 1.0E-4);
			}
			activeViewElementsByCategory.Add(cat, list);
			return list;
		}

		/// <summary>
		/// Returns false exactly when `GetElementsOfCategoryInActiveView` would serve a cached
		/// list, and true when it would rebuild. It reads the caches and changes nothing.
		/// </summary>
		public bool IsActiveViewEligibleForChange(BuiltInCategory cat)
		{
			View activeView = document.ActiveView;
			try
			{
				activeView = document.GetActiveUIDocument().GetActiveView();
			}
			catch (Exception ex)
			{
				// Unlike the element query, a failure here is logged before falling back to the
				// first view.
				Trace.LogError(ex);
			}
			if (activeViewElementsByCategory.ContainsKey(cat) && activeViewElementsByCategory[cat] != null && System.Linq.Enumerable.Any(activeViewElementsByCategory[cat]) && activeView.Id.Value == activeViewIdForElements)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds once per cache lifetime: a non-empty list is returned as is, and only `Reset`, or
		/// an empty result, causes a rebuild.
		/// </summary>
		public List<ICategoryViewModel> GetCategoriesInActiveDoc()
		{
			if (activeDocCategories != null && System.Linq.Enumerable.Any(activeDocCategories))
			{
				return activeDocCategories;
			}
			// Elements come from the active UI document of `RevitService`, not from the `document` field, so
			// the list follows that source even if this collector was made for another document.
			Dictionary<Category, List<Element>> dictionary = RevitService.CurrentUIApplication.ActiveUIDocument.Document.GetElementCategoryGroup();
			activeDocCategories = new List<ICategoryViewModel>();
			// A new list is assigned first and then filled by `CategoryElementFlattening.Flatten`,
			// with the sub-category map and the grouped elements. The last argument is false here
			// and true in the view version.
			CategoryElementFlattening.Flatten(UnsupportedCategories, subCategories, dictionary, activeDocCategories, false);
			return activeDocCategories;
		}

		public List<ICategoryViewModel> GetCategoriesInActiveView()
		{
			// When the document is no longer valid, the last list is returned
			// unchanged and may be null.
			if (!document.IsValidObject)
			{
				return activeViewCategories;
			}
			View activeView = document.ActiveView;
			try
			{
				activeView = document.GetActiveUIDocument().GetActiveView();
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
			}
			// Reused only when it is non-empty and was built for the same view id.
			if (activeViewCategories != null && System.Linq.Enumerable.Any(activeViewCategories) && activeView.Id.Value == activeViewIdForCategories)
			{
				return activeViewCategories;
			}
			// Stores the view id before building, so a rebuild that ends with an empty list is
			// retried on the next call, because the `Any` check then fails.
			activeViewIdForCategories = activeView.Id.Value;
			// Groups every element the view collector returns that has a category. Unlike the
			// element queries, no size filter is applied, so tiny elements still count toward a
			// category.
			Dictionary<Category, List<Element>> dictionary = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.GroupBy(System.Linq.Enumerable.Where(new FilteredElementCollector(document, activeView.Id).WhereElementIsNotElementType(), (Element e) => e.Category != null), (Element e) => e.Category, ElementIdEquality.CategoryComparer), (IGrouping<Category, Element> w) => w.Key, (IGrouping<Category, Element> l) => System.Linq.Enumerable.ToList(l));
			activeViewCategories = new List<ICategoryViewModel>();
			// Same flattening as the document version, with the flag set to true and the view's
			// elements as input.
			CategoryElementFlattening.Flatten(UnsupportedCategories, subCategories, dictionary, activeViewCategories, true);
			return activeViewCategories;
		}
	}
}
