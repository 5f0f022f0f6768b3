/*
 * Works out, for each sheet, which revisions shown on it have no revision cloud on that sheet and
 * were not chosen by the user, and asks once for confirmation if any exist. CollectRevisionClouds
 * gathers every cloud. AssignRevisionCloudsToSheets groups the clouds by owning view, matches them
 * to each sheet directly or through its viewports, and writes the leftover revisions into
 * RevisionInfo.Add. ValidateRevisionClouds runs that assignment and then prompts.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Revit.Extensions;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.SheetGen.Core.Models
{
    public class RevisionCloudInfo
    {
        private RevisionCloud revisionInstance;
        private List<long> sheetIds;
        private ElementId revisionId;

        public RevisionCloudInfo()
        {

        }
        /// <summary>
        /// Shallow copy: the copy shares the original's cloud element and the same SheetIds list
        /// instance.
        /// </summary>
        public RevisionCloudInfo(RevisionCloudInfo cloudInfo)
        {
            RevisionInstance = cloudInfo.RevisionInstance;
            SheetIds = cloudInfo.SheetIds;
            RevisionId = cloudInfo.RevisionId;
        }


        public RevisionCloud RevisionInstance { get => revisionInstance; set => revisionInstance = value; }
        public List<long> SheetIds { get => sheetIds; set => sheetIds = value; }
        public ElementId RevisionId { get => revisionId; set => revisionId = value; }


        internal static List<RevisionCloudInfo> CollectRevisionClouds(Document _doc)
        {
            List<RevisionCloud> _clouds = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_RevisionClouds)
                .WhereElementIsNotElementType().Cast<RevisionCloud>().ToList();
            List<RevisionCloudInfo> _cloudInfo = new List<RevisionCloudInfo>();
            foreach (var item in _clouds)
            {
                RevisionCloudInfo _info = new RevisionCloudInfo();
                _info.RevisionInstance = item;
                _info.SheetIds = item.GetSheetIds().Select(x => x.getLongValue()).ToList();
                _info.RevisionId = item.RevisionId;
                _cloudInfo.Add(_info);
            }
            return _cloudInfo;
        }
        /// <summary>
        /// Returns new copies of the clouds drawn on the sheet itself and in each view placed on
        /// it, found by owner view id; an empty dictionary gives an empty list.
        /// </summary>
        private static List<RevisionCloudInfo> findCloudsInsSheets(Document doc, Dictionary<long, List<RevisionCloudInfo>> revisionsInSheetsBulid, ViewSheet _vs)
        {
            List<RevisionCloudInfo> infos = new List<RevisionCloudInfo>();
            if (revisionsInSheetsBulid.Count == 0)
                return infos;

            //direct revisions in sheets
            if (revisionsInSheetsBulid.ContainsKey(_vs.Id.getLongValue()))
            {
                infos.AddRange(revisionsInSheetsBulid[_vs.Id.getLongValue()]
                    .Select(x => new RevisionCloudInfo(x)));
            }

            // Viewport ids are resolved to Viewport elements to reach the placed view's id, which
            // is the key its clouds were grouped under.
            foreach (ElementId viewId in _vs.GetAllViewports())
            {
                Viewport viewPort = doc.GetElement(viewId) as Viewport;

                if (revisionsInSheetsBulid.ContainsKey(viewPort.ViewId.getLongValue()))
                {
                    infos.AddRange(revisionsInSheetsBulid[viewPort.ViewId.getLongValue()]
                    .Select(x => new RevisionCloudInfo(x)));
                }
            }
            return infos;
        }
        /// <summary>
        /// Sheets that do not resolve to a ViewSheet keep their previous Add value.
        /// </summary>
        internal static void AssignRevisionCloudsToSheets(Document doc, IEnumerable<SheetInfo> sheetInfos)
        {
            List<RevisionCloudInfo> fullCloudInfos = RevisionCloudInfo.CollectRevisionClouds(doc);
            // Keyed by OwnerViewId, the view a cloud is drawn in, so a sheet finds its own clouds
            // and those of its placed views with one lookup each.
            Dictionary<long, List<RevisionCloudInfo>> revisionsInSheetsBulid =
                    fullCloudInfos.GroupBy(x => x.RevisionInstance.OwnerViewId.getLongValue())
                    .ToDictionary(x => x.Key, y => y.ToList());

            foreach (var sheetInfo in sheetInfos)
            {
                ElementId sheetId = sheetInfo.SheetId.ToElementId();
                if (doc.GetElement(sheetId) is ViewSheet _vs)
                {
                    List<RevisionCloudInfo> infos = findCloudsInsSheets(doc, revisionsInSheetsBulid, _vs);
                    //sheet existed
                    List<ElementId> currentRevisions = new List<ElementId>();
                    // Only selected, non-hidden revisions count as already chosen.
                    foreach (var _citem in sheetInfo.RevisionInfo.SelectedRevisions)
                    {
                        if (!_citem.IsHidden && _citem.IsSelected)
                        {
                            Revision rev = doc.GetElement(new ElementId(_citem.RevisionId)) as Revision;
                            currentRevisions.Add(rev.Id);
                        }
                    }

                    List<ElementId> temp = _vs.GetAllRevisionIds().ToList();
                    // Clouds whose sheet list includes this sheet mark their revisions as backed
                    // by a cloud.
                    var remove = infos.Where(x => x.SheetIds.Contains(sheetInfo.SheetId)).ToList();
                    List<ElementId> cloudRevisionIds = remove.Select(x => x.RevisionId).ToList();
                    // Example: the sheet shows revisions A, B and C, a cloud carries A and the
                    // user chose B, so add is [B, C] and Add becomes [C].
                    var add = temp.Where(x => !cloudRevisionIds.Contains(x)).ToList();

                    // Reset so that a sheet with no candidates ends with an empty list, not an
                    // earlier result.
                    sheetInfo.RevisionInfo.Add = new List<ElementId>();
                    if (add.Count > 0)
                        sheetInfo.RevisionInfo.Add = add.Where(x => !currentRevisions.Contains(x)).ToList();
                }

            }
        }
        /// <summary>
        /// Returns true when no sheet has additions; otherwise the first sheet with a non-empty Add
        /// triggers one yes/no prompt whose answer is returned, and later sheets are not checked.
        /// </summary>
        internal static bool ValidateRevisionClouds(Document doc, IEnumerable<SheetInfo> sheets)
        {
            AssignRevisionCloudsToSheets(doc, sheets);

            foreach (SheetInfo sheet in sheets)
            {
                RevisionInfo info = sheet.RevisionInfo;

                // Null-safe because Add may still be unset for the cases noted on
                // AssignRevisionCloudsToSheets.
                var countAdd = info?.Add?.Count;

                if (countAdd != null && countAdd > 0)
                {
                    if (ShowMessage.Show(Labels.RevisionsAddRemoveConfirmation, Commons.Enums.MessageBoxButtons.YesNo))
                    {
                        return true;

                    }
                    else return false;
                }
            }

            return true;
        }
    }
}
