/*
 * Holds static category data for the filter: a fixed map from a category id to its related
 * categories, each tagged with type strings, plus two settable lists. Because everything is
 * static, every caller reads and changes the same objects for the life of the process.
 */
using AlneNex.One.OneFilter;
using System;
using System.Collections.Generic;

namespace Support;

internal static class CategoryRegistry
{
    /// <summary>
    /// Both lists are null until the filter command's start gives them an empty list
    /// (InitializePathAndCategoryDictionaries) or a caller assigns them; this class never fills them.
    /// </summary>
    private static List<CategoryCollection> categoryCollections;
    private static List<CategoryCollection> annotationCategoryCollection;

    /// <summary>
    /// Keys must stay unique, since the initializer calls Add and a repeated key throws when the
    /// class is first used. Each entry sets only Id and CatType, so Name and the flags keep their
    /// defaults, while CurrentFilter and ListOfElements come from CategoryCollection's field
    /// initializers. For example, looking up -2000051 yields two entries, both tagged "7".
    /// </summary>
    private static readonly Dictionary<long, List<CategoryCollection>> catsMappings = new()
    {
        {
            -2000032,
            new List<CategoryCollection>
            {
                new(){Id =-2001392,CatType = new(){"1","2"}},
                new(){Id =-2000898,CatType = new(){"1","2"}},
            }
        },
        {
            -2000051,
            new List<CategoryCollection>
            {
                new(){Id =-2000066,CatType = new(){"7"}},
                new(){Id =-2000831,CatType= new(){"7"}},
            }
        },
        {
            -2000011,
            new List<CategoryCollection>
            {
                new(){Id =-2000181,CatType = new(){"1","2"}},
                new(){Id =-2000182,CatType=new(){"1","2"}},
                new(){Id =-2000997,CatType=new(){"1","2"}},
                new(){Id =-2003500,CatType=new(){"1","2"}}
            }
        },
        {
            -2000035,
            new List<CategoryCollection>
            {
                new(){Id =-2001390,CatType=new(){"1","2"}},
                new(){Id =-2001391,CatType=new(){"1","2"}},
                new(){Id =-2001393,CatType=new(){"1","2"}},
            }
        },
        {
            -2001320,
            new List<CategoryCollection>
            {
                new(){Id =-2000995,CatType=new(){"2"}},
            }
        },
        {
            -2009030,
            new List<CategoryCollection>
            {
                new(){Id =-2009038,CatType=new(){"2"}},
            }
        },
        {
            -2006130,
            new List<CategoryCollection>
            {
                new(){Id =-2006203,CatType=new(){"6"}},
                new(){Id =-2006204,CatType=new(){"6"}},
                new(){Id =-2006202,CatType=new(){"6"}},
                new(){Id =-2006205,CatType=new(){"6"}},
            }
        },
        {
            -2006241,
            new List<CategoryCollection>
            {
                new(){Id =-2006245,CatType=new(){"6"}},
                new(){Id =-2006246,CatType=new(){"6"}},
                new(){Id =-2006248,CatType=new(){"6"}},
                new(){Id =-2006134,CatType=new(){"6"}},
                new(){Id =-2006137,CatType=new(){"6"}},
            }
        },
        {
            -2006131,
            new List<CategoryCollection> 
            {
                new (){Id =-2006221,CatType=new(){"6"}},
                new (){Id =-2006219,CatType=new(){"6"}},
                new(){Id =-2006225,CatType=new(){"6"}},
                new(){Id =-2006136,CatType=new(){"6"}},
                new(){Id =-2006132,CatType=new(){"6"}},
                new(){Id =-2006229,CatType=new(){"6"}}
            }
        },
        {
            -2000126,
            new List<CategoryCollection>
            {
                new(){Id =-2000952, CatType = new(){ "1","6"}}
            }
        },
        {
            -2006261,
            new List<CategoryCollection>
            {
                new(){ Id = -2006265, CatType = new(){"6"}},
                new(){ Id = -2006263, CatType = new(){"6"}},
            }
        }
    };

    internal static List<CategoryCollection> CatColl
    {
        get => categoryCollections;
        set => categoryCollections = value;
    }

    internal static List<CategoryCollection> AnnotationCatColl
    {
        get => annotationCategoryCollection;
        set => annotationCategoryCollection = value;
    }

    /// <summary>
    /// The read-only view blocks adding or replacing keys, but the lists and entries are the same
    /// mutable objects. A caller that adds to a list or edits an entry therefore changes it for
    /// every later lookup.
    /// </summary>
    internal static IReadOnlyDictionary<long, List<CategoryCollection>> CategoriesById => catsMappings;

    /// <summary>
    /// Run by the filter command before each window: gives both category lists an empty list where
    /// none is set yet. The related-categories map needs nothing, it is built with the class.
    /// </summary>
    internal static void InitializePathAndCategoryDictionaries()
    {
        categoryCollections ??= new List<CategoryCollection>();
        annotationCategoryCollection ??= new List<CategoryCollection>();
    }

    /// <summary>
    /// Run by the filter command when it rebuilds its caches: both category lists start empty again.
    /// </summary>
    internal static void InitializeResultDataTable()
    {
        categoryCollections = new List<CategoryCollection>();
        annotationCategoryCollection = new List<CategoryCollection>();
    }

    [Serializable]
    public enum DICategoryType
    {
        /// <summary>
        /// Numbering starts at 1, so the later members follow as Structure = 2 through General = 7.
        /// Stored or serialized numbers depend on this order, so new members belong only at the
        /// end.
        /// </summary>
        Architecture = 1,
        Structure,
        Mechanical,
        Electrical,
        Piping,
        Infrastructure,
        General
    }
}
