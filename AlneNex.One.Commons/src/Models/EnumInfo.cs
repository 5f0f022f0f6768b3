using System;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.License;
using AlneNex.One.Commons.Utils;

namespace AlneNex.One.Commons.Models
{
    public class EnumInfo : PremiumModel, IComboxItemModel
    {
        private bool _isHidden;
        private bool? _isChecked = true;
        public EnumInfo()
        {
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ToolTip { get; set; }
        public string GroupName { get; set; }
        public bool IsHidden
        {
            get => _isHidden;
            set
            {
                _isHidden = value;
                this.OnPropertyChanged(nameof(IsHidden));
            }
        }

        public bool? IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                this.OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// The key the item stands for in a list of selected keys.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The enum value's name (the same as Name).
        /// </summary>
        public string Value { get => Name; set => Name = value; }

        /// <summary>
        /// The enum value's display text (the same as DisplayName).
        /// </summary>
        public string Text { get => DisplayName; set => DisplayName = value; }

        /// <summary>
        /// Whether the item is ticked in a list (the same as IsChecked).
        /// </summary>
        public bool? IsSelected
        {
            get => IsChecked;
            set
            {
                IsChecked = value;
                this.OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsEqual(Enum enumValue)
        {
            return Id == enumValue.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // If parameter is null, return false.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // Return true if the fields match:
            return Id == ((EnumInfo)obj).Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
