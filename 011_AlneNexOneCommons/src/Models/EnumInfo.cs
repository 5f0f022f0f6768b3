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
