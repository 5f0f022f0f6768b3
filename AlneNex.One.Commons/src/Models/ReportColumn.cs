/*
 * Describes one report column, built by reflection from ReportAttribute on a row type's
 * properties. GetColumns reads each tagged public instance property and copies its header, width
 * and its display, export and wrapping flags. Property is later used to read each row object's
 * cell value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Helpers.Localization;

namespace AlneNex.One.Commons.Models
{
    public class ReportColumn
    {
        private string _name;
        private string _propertyName;
        private DataGridLength _width;
        private PropertyInfo _property;
        private bool _skipOnDisplay;
        private bool _skipOnExport;
        private bool _wrapText;

        public ReportColumn()
        {
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string PropertyName
        {
            get => _propertyName;
            set => _propertyName = value;
        }

        public DataGridLength Width
        {
            get => _width;
            set => _width = value;
        }

        /// <summary>
        /// Report.ConvertToRange uses this to read the column's value from each report.
        /// </summary>
        public PropertyInfo Property
        {
            get => _property;
            set => _property = value;
        }

        public bool SkipOnDisplay
        {
            get => _skipOnDisplay;
            set => _skipOnDisplay = value;
        }

        public bool SkipOnExport
        {
            get => _skipOnExport;
            set => _skipOnExport = value;
        }

        public bool WrapText
        {
            get => _wrapText;
            set => _wrapText = value;
        }


        public static List<ReportColumn> GetColumns(Type type)
        {
            List<ReportColumn> cols = new List<ReportColumn>();

            // Columns follow the order in which reflection returns the properties, and untagged
            // properties are skipped.
            var ps = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            int c = 1;
            foreach (PropertyInfo p in ps)
            {
                var a = p.GetCustomAttribute<ReportAttribute>();
                if (a is null) continue;
                string n = GetName(a);
                // Width combines the attribute's size and unit into a WPF DataGridLength for the
                // grid that shows the report.
                cols.Add(new ReportColumn()
                {
                    Name = n,
                    Property = p,
                    Width = new DataGridLength(a.Width, a.UnitType),
                    PropertyName = p.Name,
                    SkipOnDisplay = a.SkipOnDisplay,
                    SkipOnExport = a.SkipOnExport,
                    WrapText = a.WrapText
                });
                c++;
            }

            return cols;
        }

        /// <summary>
        /// Header text comes from the localization table when LanguageKey is found there; otherwise
        /// the key itself becomes the header.
        /// </summary>
        private static string GetName(ReportAttribute report)
        {
            string n = report.DisplayName;
            if (CommonData.LI18N.ContainsKey(n))
            {
                n = CommonData.LI18N[n].ToString();
            }
            return n;
        }
    }
}
