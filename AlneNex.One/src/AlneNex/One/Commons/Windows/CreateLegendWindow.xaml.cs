/*
 * Code-behind for the legend creation dialog. It loads the document's text note types into both
 * style combo boxes and fills the property multi-select with either a parameter-only list or the
 * full itemize list. Choices become properties only when a drop-down closes or a checkbox is
 * clicked. Confirming through CreateCommand, or with Enter in the name box, sets Mode and
 * TextStyleResult and then DialogResult, so code that called ShowDialog can read them.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.LegendUtil.Models;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace AlneNex.One.Commons.Windows
{
    /// <summary>
    /// Interaction logic for CreateLegendWindow.xaml
    /// </summary>
    public partial class CreateLegendWindow : AlneNexWindow
    {
        #region Private Members

        List<string> _names;
        bool _itemizeInstancesChecked;
        Dictionary<string, object> selectedItems;
        string _newName;
        Dictionary<string, object> _selectedItems;

        private readonly Document _doc;
        private int _viewScale = 1;
        bool addFamilyParameters;

        TextStyleResult textStyleResult;
        bool isCustomTextStyle;
        TextStyleInfo SelectTextTitleStyle;
        TextStyleInfo SelectTextContentStyle;
        List<TextStyleInfo> textStyles;

        CreationMode mode;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// addFamilyParameters is set first because SetupDefaultsRevit reads it to decide whether
        /// to add the instance-count entry. The document needs at least one TextNoteType, since
        /// LoadTextStyles and the lines below index TextStyles[0].
        /// </summary>
        public CreateLegendWindow(List<string> existingNames, bool addCountParameter, ICustomLogger loggerInstance)
        {
            addFamilyParameters = addCountParameter;
            LoggerInstance = loggerInstance;
            // The document comes from the active UI document when one exists, otherwise from the
            // cached Document; LoadTextStyles queries it.
            if (RevitService.CurrentUIApplication?.ActiveUIDocument != null)
            {
                _doc = RevitService.CurrentUIApplication.ActiveUIDocument.Document;
            }
            else
            {
                _doc = RevitService.CurrentUIApplication?.Application.Documents.Cast<Document>().FirstOrDefault();
            }
            LoggerInstance?.Enter();
            InitializeComponent();
            SetupDefaults();
            // The Create button's Command binding resolves CreateCommand against this DataContext;
            // without it the button has no command.
            createButton.DataContext = this;

            // Existing names are stored trimmed and lower-cased, so " Legend A " is kept as
            // "legend a".
            Names = existingNames.Select(e => e.Trim().ToLower()).ToList();
            LoadTextStyles();

            // Seeding both styles here gives OnOkClick values even if neither style drop-down is
            // ever opened.
            SelectTitleStyle = TextStyles[0];
            SelectContentStyle = TextStyles[0];

            LoggerInstance?.Exit();
        }

        #endregion Constructor

        #region Public Members

        public CommandBase CreateCommand
        {
            get
            {
                // A new CommandBase is built on each read, and its can-execute test is
                // CanExecuteOkClick.
                return new CommandBase(OnOkClick, CanExecuteOkClick);
            }
        }

        public TextStyleResult TextStyleResult
        {
            get
            {
                return textStyleResult;
            }
            set
            {
                textStyleResult = value;
            }
        }
        public bool IsCustomTextStyle
        {
            get
            {
                return isCustomTextStyle;
            }
            set
            {
                isCustomTextStyle = value;
            }
        }
        public TextStyleInfo SelectTitleStyle
        {
            get
            {
                return SelectTextTitleStyle;
            }
            set
            {
                SelectTextTitleStyle = value;
            }
        }

        public TextStyleInfo SelectContentStyle
        {
            get
            {
                return SelectTextContentStyle;
            }
            set
            {
                SelectTextContentStyle = value;
            }
        }
        public List<TextStyleInfo> TextStyles
        {
            get
            {
                return textStyles;
            }
            set
            {
                textStyles = value;
            }
        }
        public string NewName
        {
            get { return _newName; }
            set
            {
                _newName = value;
                OnPropertyChanged("NewName");
            }
        }

        public int ViewScale
        {
            get { return _viewScale; }
            set
            {
                _viewScale = value;
                OnPropertyChanged("ViewScale");
            }
        }

        public List<string> Names
        {
            get { return _names; }
            set
            {
                _names = value;
                OnPropertyChanged("Names");
            }
        }

        public CreationMode Mode
        {
            get => mode;
            private set => mode = value;
        }

        public bool ItemizeInstancesChecked
        {
            get { return _itemizeInstancesChecked; }
            set
            {
                _itemizeInstancesChecked = value;
                OnPropertyChanged("ItemizeInstancesChecked");
            }
        }

        public Dictionary<string, object> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;
                OnPropertyChanged("SelectedItems");
            }
        }

        #endregion Public Members

        #region Private Methods
        void LoadTextStyles()
        {
            TextStyles = new List<TextStyleInfo>();

            var collector = new FilteredElementCollector(_doc).OfClass(typeof(TextNoteType)).WhereElementIsElementType();
            foreach (var item in collector)
            {
                var textNoteType = item as TextNoteType;
                if (textNoteType != null)
                {
                    // TEXT_SIZE is read as the raw double stored on the type and kept with the
                    // style name and the numeric element id.
                    var size = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble();
                    TextStyles.Add(new TextStyleInfo(textNoteType.Name, textNoteType.Id.Value, size));

                }

            }

            // Both combos share one list, so they always offer the same styles in collector order.
            titleComboBox.ItemsSource = contentComboBox.ItemsSource = TextStyles;
            titleComboBox.SelectedItem = contentComboBox.SelectedItem = TextStyles[0];
        }
        private void chbItemize_Clicked(object sender, RoutedEventArgs e)
        {
            // Click fires after the two-way IsChecked binding has updated ItemizeInstancesChecked,
            // so this reads the new state. Checked gives the full itemize list; unchecked falls
            // back to the parameter-only list.
            if (ItemizeInstancesChecked)
            {
                SetupDefaultsRevit();
            }
            else
            {
                SetupDefaults();
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nameTextBox.Focus();
        }

        private void txtName_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter calls OnOkClick directly rather than through CreateCommand, so
            // CanExecuteOkClick is checked here as well.
            if (e.Key == Key.Enter && CanExecuteOkClick(null))
            {
                OnOkClick();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CmbFilter_DropDownClosed(object sender, EventArgs e)
        {
            // SelectedItems is replaced only when the list closes, not while items are being
            // ticked.
            SelectedItems = categoryFilter.SelectedItems;
        }

        private bool CanExecuteOkClick(object G)
        {
            // Create stays disabled while the scale box reports a binding validation error, such
            // as text that does not convert to an int.
            return !System.Windows.Controls.Validation.GetHasError(viewScaleTextBox);
        }


        private void OnOkClick()
        {
            // Mode is Create when the button caption equals the localized create label, otherwise
            // Update.
            Mode = (createButton.Content.ToString() == LangDictCommon.Create) ? CreationMode.Create : CreationMode.Update;
            // The chosen styles' numeric ids are wrapped back into ElementIds (with their spreadsheet font sizes), so SelectTitleStyle
            // and SelectContentStyle must be non-null here.
            TextStyleResult = new TextStyleResult(new ElementId(SelectTitleStyle.StyleId), new ElementId(SelectContentStyle.StyleId), SelectTitleStyle.FontSizeInExcel, SelectContentStyle.FontSizeInExcel);
            // Setting DialogResult to true closes a window shown with ShowDialog and makes that
            // call return true.
            DialogResult = true;
        }


        void SetupDefaultsRevit()
        {
            // Keys are the labels shown in the filter and values are the field names; the
            // localized All entry comes first.
            selectedItems = new Dictionary<string, object>
            {
                { LangDictCommon.All, "All" }
            };

            // firstItems and secondItems are parallel lists paired by index, so an entry added to
            // one must be added to the other at the same position.
            var firstItems = new List<string> {
                ElementConstants.CATEGORY_NAME_ALIASES,
                ElementConstants.FAMILY_NAME_ALIASES,
                ElementConstants.TYPE_NAME_ALIASES,
                ElementConstants.PARAMETER_CONSTANT,
            };

            var secondItems = new List<string>
            {
                "CategoryName",
                "FamilyName",
                "TypeName",
                "ParameterValue"};
            // With the count option on, the filter holds six entries (All, four fields and
            // InstanceCount); otherwise it holds five.
            if (addFamilyParameters)
            {
                firstItems.Add(ElementConstants.INSTANCE_COUNT_ALIASES);
                secondItems.Add("InstanceCount");
            }

            for (int i = 0; i < firstItems.Count; i++)
            {
                // Dictionary.Add throws if two alias constants share a key.
                selectedItems.Add(firstItems[i], secondItems[i]);
            }

            categoryFilter.ItemsSource = selectedItems;
            // A copy is marked selected, so every entry starts selected while the selection
            // dictionary stays separate from ItemsSource.
            var items = new Dictionary<string, object>(selectedItems);
            categoryFilter.SelectedItems = items;
            SelectedItems = items;


        }

        void SetupDefaults()
        {
            // Only the parameter entry is offered and preselected; the constructor calls this, so
            // a new dialog starts in non-itemized mode.
            selectedItems = new Dictionary<string, object> { { ElementConstants.PARAMETER_CONSTANT, "ParameterValue" } };
            categoryFilter.ItemsSource = selectedItems;
            var items = new Dictionary<string, object>(selectedItems);
            categoryFilter.SelectedItems = items;
            SelectedItems = items;
        }

        private void TxtViewScale_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            // Marking the event handled drops the typed text: "5" goes through, while "-", "." or
            // "a" never reach the box.
            e.Handled = regex.IsMatch(e.Text);
        }

        private void chkTextStyle_Click(object sender, RoutedEventArgs e)
        {
            // This property only mirrors the checkbox; the combos' IsEnabled is bound to the
            // checkbox itself in the markup.
            IsCustomTextStyle = (bool)textStyleCheckBox.IsChecked;
        }

        private void cmbContent_DropDownClosed(object sender, EventArgs e)
        {
            // The selection is read on close; with nothing selected, or a value that is not a
            // TextStyleInfo, the as cast yields null.
            SelectContentStyle = contentComboBox.SelectedValue as TextStyleInfo;
        }

        private void cmbTitle_DropDownClosed(object sender, EventArgs e)
        {
            SelectTitleStyle = titleComboBox.SelectedValue as TextStyleInfo;
        }
        #endregion Private Methods
    }
}
