/*
 * Builds and caches lists of category models, each carrying the elements that belong to it, for
 * four scopes: the whole model, linked documents, the active view and a given set of elements.
 * Each scope groups elements by category id, matches the groups against the master Categories list
 * by CId, and then hands the grouped elements and the resulting list to
 * InitializeAccessOfCollectionView. Except for links, only categories found in the master list are
 * kept. Each scope list is cached and rebuilt only when it is empty or its input has changed, and
 * IsCollectionModified is raised when a rebuild can change what is shown. The element-by-category
 * map and the parent-to-child category table are static, so every instance shares them.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Controls;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Commons.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Support
{
    internal partial class CategoryModelCache
    {
        /// <summary>
        /// Document that every scope queries; the linked documents and the active view are both
        /// reached through it.
        /// </summary>
        private readonly Document _document;

        /// <summary>
        /// Cache for GetCategoriesInWholeModel; a null or empty list makes the next call rebuild
        /// it.
        /// </summary>
        private IList<ICategoryModel> _wholeModelCategories;

        /// <summary>
        /// Cache for GetCategoriesIncludingLink. Reset does not touch this list, so once it has
        /// items it is returned as it is.
        /// </summary>
        private IList<ICategoryModel> _linkCategories;

        /// <summary>
        /// Cache for GetCategoriesInActiveView, valid only for the view whose id is held in
        /// _activeViewId.
        /// </summary>
        private IList<ICategoryModel> _activeViewCategories;

        /// <summary>
        /// Cache for GetCategoriesOfElements, valid only for the element set held in _lastElements.
        /// </summary>
        private IList<ICategoryModel> _elementCategories;

        /// <summary>
        /// Replaced with a new empty list each time GetCategoriesOfElements rebuilds its result.
        /// </summary>
        private List<Category> _unsupportedCategories;

        /// <summary>
        /// Element set from the last GetCategoriesOfElements call, compared by element id to decide
        /// whether the cached result can be reused.
        /// </summary>
        private IEnumerable<Element> _lastElements;

        /// <summary>
        /// Category id to elements map that GetCategoriesInWholeModel reads. It is static, so
        /// replacing it in Reset affects every instance.
        /// </summary>
        private static Dictionary<long, List<Element>> _elementsByCategory;

        /// <summary>
        /// Master list that every scope searches by CId; it must be set before any scope method
        /// runs, since they all call FirstOrDefault on it.
        /// </summary>
        private IList<ICategoryModel> _categories;

        /// <summary>
        /// This class only ever sets the flag to true; clearing it is left to whoever reads it
        /// through the property.
        /// </summary>
        private bool _isCollectionModified;

        /// <summary>
        /// Static parent category id to child category models table, filled once by the static
        /// constructor.
        /// </summary>
        private static readonly Dictionary<long, List<ICategoryModel>> _subCategoriesByParent;

        /// <summary>
        /// -1 means no view has been cached yet, so the first active-view query never matches a
        /// real view id and always rebuilds.
        /// </summary>
        private long _activeViewId = -1;

        /// <summary>
        /// Uses the given collections as the master list, cast one by one to ICategoryModel. On a
        /// new instance Categories is still null, so the assignment always happens. This path does
        /// not collect any model elements.
        /// </summary>
        public CategoryModelCache(Document doc, List<CategoryCollection> categories)
        {
            _document = doc;
            if (Categories == null)
                Categories = categories.Cast<ICategoryModel>().ToList();
        }

        /// <summary>
        /// Leaves Categories null and fills the model element data through CollectModelElements;
        /// the master list must still be assigned before any scope method is used.
        /// </summary>
        public CategoryModelCache(Document doc)
        {
            _document = doc;
            CollectModelElements();
        }

        public IList<ICategoryModel> Categories
        {
            get { return _categories; }

            set { _categories = value; }
        }

        public List<Category> UnsupportedCategories { get { return _unsupportedCategories; } }

        public bool IsCollectionModified
        {
            get { return _isCollectionModified; }

            set { _isCollectionModified = value; }
        }

        /// <summary>
        /// Calls Reset on each category model in the whole-model, active-view, element and master
        /// lists, skipping lists that are null. The lists stay cached. Clearing _activeViewId
        /// forces the next active-view query to rebuild, and the shared element map is replaced
        /// with an empty one.
        /// </summary>
        public void Reset()
        {
            _wholeModelCategories?.ForEach(category => category.Reset());
            _activeViewCategories?.ForEach(category => category.Reset());
            _elementCategories?.ForEach(category => category.Reset());
            Categories?.ForEach(category => category.Reset());
            _activeViewId = -1;
            _elementsByCategory = new Dictionary<long, List<Element>>();
        }

        /// <summary>
        /// Returns the cache when it has items. Otherwise it clones every master category whose CId
        /// is a key of the shared element map, passing that key's elements. Example: map keys A and
        /// B, with only A in Categories, gives one clone for A. An empty result is not treated as
        /// cached, so the next call scans again.
        /// </summary>
        public IList<ICategoryModel> GetCategoriesInWholeModel()
        {
            if (_wholeModelCategories != null && _wholeModelCategories.Any())
                return _wholeModelCategories;
            _wholeModelCategories = new List<ICategoryModel>();
            foreach (var dic in _elementsByCategory)
            {
                var category = Categories.FirstOrDefault(cat => cat.CId == dic.Key);
                if (category == null)
                    continue;
                _wholeModelCategories.Add(category.Clone(dic.Value));
            }
            InitializeAccessOfCollectionView(_elementsByCategory, _wholeModelCategories);
            return _wholeModelCategories;
        }

        /// <summary>
        /// Walks every linked document and groups its view-independent elements by category. For
        /// each category id it either creates one CategoryCollection or adds the elements to the
        /// entry already made. A category present in two links therefore ends up as a single entry
        /// holding the elements of both.
        /// </summary>
        public IList<ICategoryModel> GetCategoriesIncludingLink()
        {
            if (_linkCategories != null && _linkCategories.Any())
                return _linkCategories;

            var documents = _document.GetAllLinkedDocuments(true);

            _linkCategories = new List<ICategoryModel>();
            foreach (var doc in documents)
            {
                // The collector is disposed after each linked document has been processed.
                using (var filteredElementCollector = new FilteredElementCollector(doc))
                {
                    // Elements without a category are dropped; CategoryComparer decides which
                    // Category objects fall into one group.
                    var collectorsOfElemList = filteredElementCollector.WhereElementIsViewIndependent().
                                                    Where(elem => elem.Category != null).
                                                    GroupBy(elem => elem.Category, new CategoryComparer()).
                                                    ToDictionary(
                                                                    group => group.Key,
                                                                    group => group.ToList()
                                                                );

                    foreach (var kvp in collectorsOfElemList)
                    {
                        var linkCategory = kvp.Key;
                        var linkCategoryId = linkCategory.Id.Value;
                        // Categories known to the master list take its activated index list;
                        // unknown ones fall back to StringList.Strings.
                        var category = Categories.FirstOrDefault(cat => cat.CId == linkCategoryId);
                        List<string> subCategories;
                        if (category == null)
                        {
                            subCategories = StringList.Strings;
                        }
                        else
                        {
                            subCategories = category.ActivatedSubCategoryIndices;
                        }
                        var dicCategory = _linkCategories.FirstOrDefault(cat => cat.CId == linkCategoryId);
                        // A new entry is created only when an index list exists. If that list is
                        // null and no entry exists yet, the group is skipped.
                        if (subCategories != null && dicCategory == null)
                        {
                            var newCategory = new CategoryCollection(
                                                                        linkCategory,
                                                                        subCategories,
                                                                        kvp.Value
                                                                    );
                            _linkCategories.Add(newCategory);
                        }
                        else if (dicCategory != null)
                        {
                            // Elements of a category already met in an earlier link are appended
                            // to its existing entry, tagged as link access.
                            dicCategory.AddElements(kvp.Value, DocumentAccess.Link);
                        }

                    }

                    // Called once per linked document with only that document's groups, keyed by
                    // category id. The list passed in holds the entries from every document
                    // processed so far.
                    InitializeAccessOfCollectionView(
                        collectorsOfElemList.ToDictionary(kvp => kvp.Key.Id.Value, kvp => kvp.Value),
                        _linkCategories);
                }
            }
            return _linkCategories;
        }

        /// <summary>
        /// Rebuilds when the view id differs from the cached one or the cache is empty. When
        /// isolateEnabled is true it also rebuilds for the same view.
        /// </summary>
        public IList<ICategoryModel> GetCategoriesInActiveView(bool isolateEnabled = false)
        {

            // With no active view, the previous list is returned unchanged; before the first
            // successful call that is null.
            if (!_document.IsViewActive())
                return _activeViewCategories;
            var activeView = _document.GetActiveView();

            if (_activeViewCategories != null && _activeViewCategories.Any() && activeView.Id.Value == _activeViewId && !isolateEnabled)
                return _activeViewCategories;

            // Only the category count is compared after the rebuild. Example: 5 categories before
            // and 6 after sets IsCollectionModified; 5 and 5 leaves the flag as it was, even if
            // the categories differ.
            var lastCategoryCount = _activeViewCategories?.Count ?? 0;

            // The id is stored before rebuilding so the next call for the same view can reuse the
            // result.
            _activeViewId = activeView.Id.Value;
            var collectorOfElemList = _document.GetAllViewDependentElemInViewGroupByCategory(activeView.Id);
            _activeViewCategories = new List<ICategoryModel>();
            foreach (var kvp in collectorOfElemList)
            {
                // Groups whose category id is missing from the master list are left out of the
                // active-view result.
                var dicCategory = Categories.FirstOrDefault(cat => cat.CId == kvp.Key);
                if (dicCategory == null)
                    continue;
                _activeViewCategories.Add(dicCategory.Clone(kvp.Value));

            }

            InitializeAccessOfCollectionView(collectorOfElemList, _activeViewCategories);

            if (lastCategoryCount != _activeViewCategories.Count)
            {
                IsCollectionModified = true;
            }

            return _activeViewCategories;
        }

        /// <summary>
        /// For null or empty input it records that input, raises IsCollectionModified and returns a
        /// fresh empty list without touching the cache. Because the recorded set is then empty, the
        /// next non-empty call always rebuilds.
        /// </summary>
        public IList<ICategoryModel> GetCategoriesOfElements(IEnumerable<Element> elements)
        {
            if (elements == null || !elements.Any())
            {
                IsCollectionModified = true;
                _lastElements = elements;
                return new List<ICategoryModel>();
            }
            // Reuse needs a non-empty cache and a previous set with at least one non-null element.
            // The sets are then compared with ElementIdComparer, and a true result means the same
            // ids, so the same elements in another order still hit the cache.
            if (_elementCategories != null && _elementCategories.Any() && _lastElements != null && _lastElements.Any(elm => elm != null))
            {
                var diff = _lastElements.SetEquals(elements, new ElementIdComparer());
                if (diff)
                    return _elementCategories;
            }
            IsCollectionModified = true;
            // Nulls are removed and the result is turned into a list, so the stored set is not
            // enumerated from the caller's source again later.
            _lastElements = elements.Where(elem => elem != null).ToList();
            // One dictionary entry per category id, each holding all given elements of that
            // category.
            var collectorOfElemGroupByCategory = _lastElements.Where(elem => elem.Category != null).GroupBy(
                                                                elem => elem.Category.Id.Value
                                                            ).ToDictionary(
                                                                                group => group.Key,
                                                                                group => group.ToList()
                                                                           );


            _elementCategories = new List<ICategoryModel>();
            _unsupportedCategories = new List<Category>();
            // Groups whose id is not in Categories are skipped. Example: elements in categories X,
            // X and Y, with only X known, give one clone holding the two X elements.
            foreach (var dic in collectorOfElemGroupByCategory)
            {
                var dicCategory = Categories.FirstOrDefault(category => category.CId == dic.Key);
                if (dicCategory == null)
                    continue;
                _elementCategories.Add(dicCategory.Clone(dic.Value));
            }

            // Receives every group, including the ones skipped above, together with only the
            // matched category models.
            InitializeAccessOfCollectionView(collectorOfElemGroupByCategory, _elementCategories);

            return _elementCategories;
        }

        /// <summary>
        /// Runs once, before the type is first used. It starts the shared element map empty and
        /// builds the parent-to-children table. Each key is a parent category id, and each child
        /// CategoryCollection carries its own CId and the index strings marked active for it.
        /// </summary>
        static CategoryModelCache()
        {
            _elementsByCategory = new Dictionary<long, List<Element>>();

            var subCategoriesByParent = new Dictionary<long, List<ICategoryModel>>
            {
                [-2003400] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2003415, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003412, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003414, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003417, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003413, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003411, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003416, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2003403, ActivatedSubCategoryIndices = new List<string>{ "7" } }
                },

                [-2000032] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2001392, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } },
                    new CategoryCollection { CId = -2000898, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } }
                },

                [-2000051] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2000066, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2000833, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2000831, ActivatedSubCategoryIndices = new List<string>{ "7" } },
                    new CategoryCollection { CId = -2000045, ActivatedSubCategoryIndices = new List<string>{ "7" } }
                },

                [-2000126] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2000947, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } },
                    new CategoryCollection { CId = -2000948, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } },
                    new CategoryCollection { CId = -2000949, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } },
                    new CategoryCollection { CId = -2000946, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } }
                },

                [-2000035] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2001390, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } },
                    new CategoryCollection { CId = -2001391, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } },
                    new CategoryCollection { CId = -2001393, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } }

                },

                [-2000120] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2000920, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } },
                    new CategoryCollection { CId = -2000919, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } },
                    new CategoryCollection { CId = -2000952, ActivatedSubCategoryIndices = new List<string>{ "1", "2" } }

                },

                [-2001320] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2000995, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                },

                [-2000011] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2000181, ActivatedSubCategoryIndices = new List<string>{ "1", "2", "6" } },
                    new CategoryCollection { CId = -2000182, ActivatedSubCategoryIndices = new List<string>{ "1", "2", "6" } },
                    new CategoryCollection { CId = -2000997, ActivatedSubCategoryIndices = new List<string>{ "1", "2", "6" } },
                    new CategoryCollection { CId = -2003500, ActivatedSubCategoryIndices = new List<string>{ "1", "2", "6" } }
                },

                [-2005200] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2005203, ActivatedSubCategoryIndices = new List<string>{ "2" } },
                    new CategoryCollection { CId = -2005202, ActivatedSubCategoryIndices = new List<string>{ "2" } },
                    new CategoryCollection { CId = -2005201, ActivatedSubCategoryIndices = new List<string>{ "2" } }

                },

                [-2001260] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2001263, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } },
                    new CategoryCollection { CId = -2001265, ActivatedSubCategoryIndices = new List<string>{ "1", "6" } },
                    new CategoryCollection { CId = -2001268, ActivatedSubCategoryIndices = new List<string>{ "1" } }
                },

                [-2005204] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2005207, ActivatedSubCategoryIndices = new List<string>{ "2" } },
                    new CategoryCollection { CId = -2005206, ActivatedSubCategoryIndices = new List<string>{ "2" } },
                    new CategoryCollection { CId = -2005205, ActivatedSubCategoryIndices = new List<string>{ "2" } },
                },

                [-2006130] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2006203, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006204, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006202, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006205, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                },

                [-2006241] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2006245, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006246, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006248, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006134, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006137, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                },

                [-2006131] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2006221, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006219, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006225, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006136, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006132, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006229, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                },

                [-2006261] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2006265, ActivatedSubCategoryIndices = new List<string>{ "6" } },
                    new CategoryCollection { CId = -2006263, ActivatedSubCategoryIndices = new List<string>{ "6" } }
                },

                [-2009030] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2009044, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                    new CategoryCollection { CId = -2009038, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                    new CategoryCollection { CId = -2009041, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                    new CategoryCollection { CId = -2009037, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                    new CategoryCollection { CId = -2009046, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                    new CategoryCollection { CId = -2009039, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },

                },

                [-2009016] = new List<ICategoryModel>
                {
                    new CategoryCollection { CId = -2009027, ActivatedSubCategoryIndices = new List<string>{ "2", "6" } },
                }
            };

            // Assigned only here, so every instance reads the same list objects from this table.
            _subCategoriesByParent = subCategoriesByParent;
        }
    }
}
