/*
 * Creates a point cloud type from an engine identifier and a file identifier, then places an
 * instance of it. The instance either copies the placement of an earlier instance or uses a given
 * transform. Both overloads first set the shared static NeedToApplyUnits flag. They catch any
 * exception, log it and show an error message instead of rethrowing. Revit only allows element
 * creation while a transaction is open, so the caller must have one started.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.LanguageDictionary;
using Support;
using System;

namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine
{
    public static class AddInstanceCommandBase
    {
        internal static void AddInstance(Document doc, string engineIdentifier, string fileIdentifier, PointCloudInstance prevInstance, out PointCloudInstance createdInstance, bool needToApplyUnits = true)
        {
            createdInstance = null;
            try
            {
                PointCloudAccessBase.NeedToApplyUnits = needToApplyUnits;

                PointCloudType ptCloudType = PointCloudType.Create(doc, engineIdentifier, fileIdentifier);
                // If prevInstance is null, GetTransform throws; the catch then leaves
                // createdInstance null, so callers must check it.
                createdInstance = PointCloudInstance.Create(doc, ptCloudType.Id, prevInstance.GetTransform());
            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
        }

        internal static void AddInstance(Document doc, string engineIdentifier, string fileIdentifier, Transform transform, bool needToApplyUnits = true)
        {
            try
            {
                PointCloudAccessBase.NeedToApplyUnits = needToApplyUnits;

                PointCloudType ptCloudType = PointCloudType.Create(doc, engineIdentifier, fileIdentifier);
                PointCloudInstance pointCloudInstanceNew = PointCloudInstance.Create(doc, ptCloudType.Id, transform);

            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
        }
    }
}
