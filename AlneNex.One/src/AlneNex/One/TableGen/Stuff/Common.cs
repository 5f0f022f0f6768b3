/*
 * The tool's shared state and small helpers. TempExcelNameRngCache keeps the worksheets and ranges
 * of the workbook read last, so an edit dialog still offers them when the link's file is gone;
 * ShowMessage shows the shared message dialog.
 * Constants.EMPTY is the range name of a sheet's used range. The extensions read enum and choice
 * values as numbers, compare addresses, turn an address into a stable GUID, check a link's file
 * (resolved against the project's folder) and tell whether a view name is taken in the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.TableGen.ViewModels;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.TableGenManagers;
using Autodesk.Revit.DB;

namespace AlneNex.One.TableGen.Stuff
{
    public static class Common
    {
        public static Dictionary<string, List<NamedRangeInfo>> TempExcelNameRngCache { get; set; } = new Dictionary<string, List<NamedRangeInfo>>();

        /// <summary>
        /// The shared message dialog; true for OK or Yes.
        /// </summary>
        public static bool ShowMessage(string message, MessageBoxButtons buttons) =>
            Commons.UI.Windows.ShowMessage.Show(message, buttons);
    }

    public static class Constants
    {
        public const string EMPTY = "";
    }

    public static class TableGenExtensions
    {
        public static int AsInt(this Enum value) => Convert.ToInt32(value);

        public static int AsInt(this bool value) => value ? 1 : 0;

        public static int AsInt(this EnumInfo value) => value?.Id ?? 0;

        public static bool EqualsTo(this string value, string other) =>
            string.Equals(value ?? string.Empty, other ?? string.Empty, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The same text always gives the same GUID (the MD5 hash of its UTF-8 bytes).
        /// </summary>
        public static Guid AsGuid(this string value)
        {
            using var md5 = MD5.Create();
            return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
        }

        public static bool IsFileExists(this string path) =>
            !string.IsNullOrWhiteSpace(path) && File.Exists(DatabaseManager.ResolvePath(path));

        /// <summary>
        /// Whether another view of this type already carries the name in the open project; the
        /// link's own view (named ownName) does not count.
        /// </summary>
        public static bool IsSameLikeView(this ViewType viewType, string viewName, string ownName)
        {
            var document = SharedViewModel.Document;
            if (document == null || string.IsNullOrEmpty(viewName) || viewName == ownName) return false;
            return viewType.ViewNamed(document, viewName) != null;
        }
    }
}
