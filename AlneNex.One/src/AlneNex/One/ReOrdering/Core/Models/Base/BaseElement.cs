/*
 * A node in a checkable tree, holding a name, a numeric id, a parent link and a list of children.
 * Only IsChecked raises a change notification, so a bound view sees check changes but not renames
 * or id changes. Setters that receive the value already stored return without doing anything.
 */
using AlneNex.One.Commons.Models;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Models.Base
{
    public class BaseElement : ModelBase
    {
        private bool _isChecked;
        private string _name;
        private long _id;
        private BaseElement _parent;
        /// <summary>
        /// The list is created here, so a new node has an empty list of children rather than null,
        /// until a caller assigns another list.
        /// </summary>
        private List<BaseElement> _children = new List<BaseElement>();

        public BaseElement()
        {
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Returning early avoids a notification, and any update it would trigger, when the
                // check state has not changed.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged("IsChecked");

            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
            }
        }

        public long Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
            }
        }

        public BaseElement Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public List<BaseElement> Children
        {
            get { return _children; }
            set { _children = value; }
        }
    }
}
