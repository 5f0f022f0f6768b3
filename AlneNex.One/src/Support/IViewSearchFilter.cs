/*
 * Search contract for view lists: a search word, three predicates over view info, and an
 * object-based Filter whose shape suits a collection view filter.
 */
using System;
using AlneNex.One.ViewAligner.Data.Models;

namespace Support
{
	internal interface IViewSearchFilter
	{
		string SearchWord { get; set; }

		Predicate<ViewInfo> IsTargetViewFilter { get; }

		Predicate<ViewInfo> InViewSetFilter { get; }

		Predicate<ViewInfo> SimilarViewsOnlyFilter { get; }

		bool Filter(object obj);
	}
}
