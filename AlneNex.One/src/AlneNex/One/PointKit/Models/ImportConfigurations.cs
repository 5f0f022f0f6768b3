/*
 * Holds the import window's choices: template folder path, chosen template name, list of template
 * names, and placement flags. Every setter except the list's returns early when the value is
 * unchanged; otherwise it raises OnPropertyChanged, so bound controls update without repeated
 * notifications. ImportWindow serialises this object to XML after a folder is browsed.
 */
using System.Collections.Generic;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.PointKit.Models
{
    public class ImportConfigurations : ModelBase
    {

        private string selectedFamilyTemplateName;
        private string selectedFamilyTemplatePath;
        private bool isImportFamilyCenterToCenter;
        /// <summary>
        /// Both radio buttons bound to these flags sit in one panel, so WPF unchecks one when the
        /// other is checked, and the two-way binding clears the matching flag.
        /// </summary>
        private bool isImportOriginToInternalOrigin = false;
        private bool isOpenFamilyDocument = false;
        /// <summary>
        /// Starts as an empty list rather than null, so bindings have a list before any folder is
        /// browsed.
        /// </summary>
        private List<string> importFamilyTemplates = new List<string>();
        private string associatedPerFamily;
        private bool isLocked;
        private bool isFixToCameras;
        private TemplateType perFamilyTemplate;




        public string SelectedFamilyTemplateName
        {
            get => selectedFamilyTemplateName;
            set
            {
                if (selectedFamilyTemplateName == value) { return; }
                selectedFamilyTemplateName = value;
                OnPropertyChanged(nameof(SelectedFamilyTemplateName));
            }
        }

        public string SelectedFamilyTemplatePath
        {
            get => selectedFamilyTemplatePath;
            set
            {
                if (selectedFamilyTemplatePath == value) { return; }
                selectedFamilyTemplatePath = value;
                OnPropertyChanged(nameof(SelectedFamilyTemplatePath));
            }
        }

        public bool IsOpenFamilyDocument
        {
            get => isOpenFamilyDocument;
            set
            {
                if (isOpenFamilyDocument == value) { return; }
                isOpenFamilyDocument = value;
                OnPropertyChanged(nameof(IsOpenFamilyDocument));
            }
        }


        public bool IsImportFamilyCenterToCenter
        {
            get => isImportFamilyCenterToCenter;
            set
            {
                if (isImportFamilyCenterToCenter == value) { return; }
                isImportFamilyCenterToCenter = value;
                OnPropertyChanged(nameof(IsImportFamilyCenterToCenter));
            }
        }

        public bool IsImportOriginToInternalOrigin
        {
            get => isImportOriginToInternalOrigin;
            set
            {
                if (isImportOriginToInternalOrigin == value) { return; }
                isImportOriginToInternalOrigin = value;
                OnPropertyChanged(nameof(IsImportOriginToInternalOrigin));
            }
        }

        /// <summary>
        /// Replacing or editing this list raises no notification, so bound item sources do not
        /// refresh on their own; ImportWindow resets its combo box by hand.
        /// </summary>
        public List<string> ImportFamilyTemplates
        {
            get => importFamilyTemplates;
            set => importFamilyTemplates = value;
        }

        /// <summary>
        /// The family template the import window's drawing import makes its family from.
        /// </summary>
        public string AssociatedPerFamily
        {
            get => associatedPerFamily;
            set
            {
                if (associatedPerFamily == value) { return; }
                associatedPerFamily = value;
                OnPropertyChanged(nameof(AssociatedPerFamily));
            }
        }

        public bool IsLocked
        {
            get => isLocked;
            set
            {
                if (isLocked == value) { return; }
                isLocked = value;
                OnPropertyChanged(nameof(IsLocked));
            }
        }

        public bool IsFixToCameras
        {
            get => isFixToCameras;
            set
            {
                if (isFixToCameras == value) { return; }
                isFixToCameras = value;
                OnPropertyChanged(nameof(IsFixToCameras));
            }
        }

        public TemplateType PerFamilyTemplate
        {
            get => perFamilyTemplate;
            set
            {
                if (perFamilyTemplate == value) { return; }
                perFamilyTemplate = value;
                OnPropertyChanged(nameof(PerFamilyTemplate));
            }
        }


    }



}
