// Revit API stand-in (host program): a ribbon panel of an add-in; what is added is kept (Items) and mirrored on the AdWindows ribbon.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Windows;

namespace Autodesk.Revit.UI
{
    public class RibbonPanel
    {
        private readonly Autodesk.Windows.RibbonPanel panel;
        private readonly string tabName;
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string name, string tabName) : this(new Autodesk.Windows.RibbonPanel(), tabName)
        {
            panel.Source.Title = name;
            panel.Source.Name = name;
            panel.Source.Id = "CustomCtrl_%" + tabName + "%" + name;
        }

        // As in Revit: the panel wraps an AdWindows panel of the named tab.
        private RibbonPanel(Autodesk.Windows.RibbonPanel panel, string tabName)
        {
            this.panel = panel;
            this.tabName = tabName;
        }

        public string Name { get => panel.Source.Name.Length > 0 ? panel.Source.Name : panel.Source.Title; set => panel.Source.Name = value; }
        public string Title { get => panel.Source.Title; set => panel.Source.Title = value; }
        public bool Enabled { get => panel.IsEnabled; set => panel.IsEnabled = value; }
        public bool Visible { get => panel.IsVisible; set => panel.IsVisible = value; }
        /// <summary>What was added, in order: buttons, and a null for each separator.</summary>
        public IReadOnlyList<RibbonItem> Items => items;
        internal string TabName => tabName;

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            var item = RibbonItem.From(itemData, this);
            items.Add(item);
            panel.Source.Items.Add(item.AdWindowsItem("CustomCtrl_%" + tabName + "%" + Title + "%" + itemData.Name));
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => AddStacked(new[] { item1, item2 });
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) => AddStacked(new[] { item1, item2, item3 });

        private IList<RibbonItem> AddStacked(RibbonItemData[] datas)
        {
            var row = new RibbonRowPanel();
            var added = new List<RibbonItem>();
            foreach (var data in datas)
            {
                var item = RibbonItem.From(data, this);
                item.IsStacked = true;
                added.Add(item);
                items.Add(item);
                row.Items.Add(item.AdWindowsItem("CustomCtrl_%CustomCtrl_%" + tabName + "%" + Title + "%" + data.Name));
            }
            panel.Source.Items.Add(row);
            return added;
        }

        public void AddSeparator() { items.Add(null); }
        public void AddSlideOut() { }
        public IList<RibbonItem> GetItems() => items.Where(i => i != null).ToList();
        internal Autodesk.Windows.RibbonPanel AdWindowsPanel => panel;
    }
}
