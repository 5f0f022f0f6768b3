/*
 * Serializable named group of categories. The constructor starts with an empty category list and
 * sets the inherited SelectorPanelMaxHeight to 20.
 */
using AlneNex.One.ParaManager.Core.Base;
using System;
using System.Collections.Generic;

namespace AlneNex.One.ParaManager.Models
    {
    [Serializable]
    public partial class CategoryGroup : CmbBase
        {
		public CategoryGroup()
            {
			Categories = new List<CategoryInfo>();
			SelectorPanelMaxHeight = 20;
			}

        public List<CategoryInfo> Categories { get; set; }


		public bool IsHidden { get; set; }


		public bool IsPredefined { get; set; }
        }
    }
