/*
 * Keeps a check list whose first entry summarizes the others. Clicking that first entry copies its
 * check state to every other entry. After any click, Refresh recomputes the first entry from the
 * others, and only then is CheckboxClicked raised, so listeners see a consistent list.
 * DropDownClosed only forwards the close to DropDownCloseRequested.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.Commons.ComboBoxControl
{
    public class ComboBoxViewModel : ViewModelBase
    {
        internal delegate void CheckboxClickHandler(object sender);

        internal delegate void DropDownClosedHandler();

        internal event CheckboxClickHandler CheckboxClicked;

        internal event DropDownClosedHandler DropDownCloseRequested;

        private IList<IComboxItemModel> _items = new List<IComboxItemModel>();

        public IList<IComboxItemModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        private int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        [BindableMethod("OnSelectedIndexChanged")]
        public void OnSelectedIndexChanged()
        {
            this.Log();
        }

        [BindableMethod("OnCheckboxClick")]
        public void OnCheckboxClick(object sender)
        {
            // The first element is treated as the select-all entry, and First throws on an empty
            // list, so at least one entry is required.
            var items = Items.CurrentItems().Cast<IComboxItemModel>().ToList();
            var selectAll = items.First();
            // This is a reference comparison, so only a click on that exact entry object copies
            // its state to the others.
            if (selectAll == sender)
            {
                items.Skip(1).ToList().ForEach((i) =>
                {
                    i.IsChecked = selectAll.IsChecked;
                });
            }
            // This runs on every click, including after the copy, so the first entry always ends
            // up derived from the others.
            Refresh(items);
            CheckboxClicked?.Invoke(sender);
        }

        /// <summary>
        /// When no list is passed, the method reads the current items itself.
        /// </summary>
        public void Refresh(List<IComboxItemModel> items = null)
        {
            if (items == null)
            {
                items = Items.CurrentItems().Cast<IComboxItemModel>().ToList();
            }

            var withoutSelectAll = items.Skip(1).ToList();
            // For example, with three entries after the first and two of them checked, Any is true
            // but All is false, so the first entry becomes null. With no other entries, it becomes
            // false.
            if (withoutSelectAll.Any(a => a.IsChecked == true))
            {
                if (withoutSelectAll.All(a => a.IsChecked == true))
                {
                    items.First().IsChecked = true;
                }
                else
                {
                    items.First().IsChecked = null;
                }
            }
            else
            {
                items.First().IsChecked = false;
            }
        }

        [BindableMethod("DropDownClosed")]
        public void DropDownClosed()
        {
            DropDownCloseRequested?.Invoke();
        }
    }
}
