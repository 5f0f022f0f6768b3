/*
 * Checks that a path points to a Revit design file and that the version it was saved in is no
 * newer than ActiveRevitVersion. It stores the version it read in Version and puts the reason for
 * a failure in ErrorMessage.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace AlneNex.One.FamilyReviser.Models
{
    public class RevitFileValidator
    {
        private readonly string m_FilePath = "";
        /// <summary>
        /// This static is shared by every validator and must be set before Validate runs. At its
        /// default of 0, every real file version counts as too new.
        /// </summary>
        private static int _activeRevitVersion;

        public RevitFileValidator(string filePath)
        {
            m_FilePath = filePath;
        }

        internal static int ActiveRevitVersion
        {
            get { return _activeRevitVersion; }
            set { _activeRevitVersion = value; }
        }

        private string _version;

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private string _errorMessage;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }


        /// <summary>
        /// Returns false without setting ErrorMessage when no basic file info can be extracted.
        /// </summary>
        public bool Validate()
        {
            var fileType = new FileType(m_FilePath);

            if (FileType.IsNotRvtFile(fileType)) { ErrorMessage = FamilyReviser.selectedOnlyRvt; return false; }

            var basicFileInfo = BasicFileInfo.Extract(fileType);

            var buildVersion = basicFileInfo?.Format;

            if (basicFileInfo != null)
            {
                // Get Version
                string version;
                // The version number is preferred. Otherwise the year is cut from the format text:
                // "Autodesk Revit 2019 …" gives its first 19 characters, "Autodesk Revit 2019",
                // and then "2019". Other texts fall back to "2018", or else to "2017".
                if (!string.IsNullOrEmpty(basicFileInfo.VersionNumber))
                {
                    version = basicFileInfo.VersionNumber;
                }
                else if (buildVersion.Contains("Autodesk Revit 20"))
                {
                    version = buildVersion.Substring(0, 19);
                    version = version.Replace("Autodesk Revit ", "");
                }
                else if (buildVersion.Contains("2018"))
                {
                    version = "2018";
                }
                else version = "2017";

                Version = version;
                // Convert.ToInt32 throws when the version text is not a whole number.
                if (Convert.ToInt32(version) <= ActiveRevitVersion) return true;

                ErrorMessage = FamilyReviser.unsupportedRvt;
                return false;
            }
            return false;
        }

    }



}
