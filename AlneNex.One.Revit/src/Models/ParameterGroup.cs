/*
 * Models one parameter group from an integer id. It takes a Forge type identifier from a fixed
 * table in ParameterNameFromId, then a Name from ParameterUtils.GetUniqueId, then a GroupId from
 * GroupTypeIdHelper.GetTypeId, in that order. This order means GetUniqueId receives an object
 * whose Id and ForgeId are already set, and GetTypeId gets the finished Name.
 * GetAllParameterGroups builds one instance for every id the table knows, so its id array and the
 * switch must list the same values. An id missing from the switch still yields an instance, with
 * an empty ForgeId.
 */
using System.Collections.Generic;
using ForgeTypeId = Autodesk.Revit.DB.ForgeTypeId;
using GroupTypeId = Autodesk.Revit.DB.GroupTypeId;

namespace AlneNex.One.Revit.Models
{
    public class ParameterGroup
    {
        public ParameterGroup(int id)
        {
            // Id and ForgeId are set before SetUniqueId, so ParameterUtils.GetUniqueId, which is
            // handed this object, never sees them unset.
            this.Id = id;
            this.ForgeId = this.ParameterNameFromId(id);
            this.SetUniqueId();
            // GroupId is derived from Name rather than from Id, and only here, so calling
            // SetUniqueId again later refreshes Name but leaves GroupId as it was.
            this.GroupId = GroupTypeIdHelper.GetTypeId(this.Name);
        }

        /// <summary>
        /// Name is set by SetUniqueId and GroupId is derived from it, so assigning Name directly
        /// does not change GroupId.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Id is the integer passed to the constructor, and because the setter is public, changing
        /// it later does not update ForgeId, Name or GroupId.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Holds the TypeId string of the matching GroupTypeId member, or the empty string for an
        /// id the table does not list.
        /// </summary>
        public string ForgeId { get; set; }

        /// <summary>
        /// Holds whatever GroupTypeIdHelper.GetTypeId returned for Name at construction.
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Overwrites Name with the result of ParameterUtils.GetUniqueId for this object, and
        /// because it is public, callers can rerun it after changing Id or ForgeId.
        /// </summary>
        public void SetUniqueId()
        {
            this.Name = ParameterUtils.GetUniqueId(this);
        }


        /// <summary>
        /// Translates an integer id into the TypeId string of a GroupTypeId member through a fixed
        /// switch, and ids outside the listed cases fall through to the empty string. For example,
        /// -5000101 returns GroupTypeId.Geometry.TypeId, while -5000102 matches no case and returns
        /// string.Empty.
        /// </summary>
        private string ParameterNameFromId(int id)
        {
            switch (id)
            {
                // -1 maps to the TypeId of a default-constructed ForgeTypeId, the only case not
                // taken from a GroupTypeId member.
                case -1: return new ForgeTypeId().TypeId;
                // The remaining cases run from -5000100 downward, each returning the TypeId of one
                // GroupTypeId member.
                case -5000100: return GroupTypeId.IdentityData.TypeId;
                case -5000101: return GroupTypeId.Geometry.TypeId;
                case -5000103: return GroupTypeId.Construction.TypeId;
                case -5000104: return GroupTypeId.Graphics.TypeId;
                case -5000105: return GroupTypeId.Materials.TypeId;
                case -5000106: return GroupTypeId.StairTreads.TypeId;
                case -5000107: return GroupTypeId.StairRisers.TypeId;
                case -5000108: return GroupTypeId.StairStringers.TypeId;
                case -5000109: return GroupTypeId.Electrical.TypeId;
                case -5000110: return GroupTypeId.Plumbing.TypeId;
                case -5000111: return GroupTypeId.Structural.TypeId;
                case -5000112: return GroupTypeId.Mechanical.TypeId;
                case -5000113: return GroupTypeId.Phasing.TypeId;
                case -5000114: return GroupTypeId.Constraints.TypeId;
                // Ids -5000115 through -5000118 have no case here and fall through to the empty
                // result.
                case -5000119: return GroupTypeId.Pattern.TypeId;
                case -5000120: return GroupTypeId.ViewExtents.TypeId;
                case -5000121: return GroupTypeId.ViewCamera.TypeId;
                case -5000122: return GroupTypeId.Text.TypeId;
                case -5000123: return GroupTypeId.ElectricalLighting.TypeId;
                case -5000124: return GroupTypeId.ElectricalLoads.TypeId;
                case -5000125: return GroupTypeId.MechanicalLoads.TypeId;
                case -5000126: return GroupTypeId.MechanicalAirflow.TypeId;
                case -5000127: return GroupTypeId.StructuralAnalysis.TypeId;
                case -5000128: return GroupTypeId.EnergyAnalysis.TypeId;
                case -5000129: return GroupTypeId.Aelectrical.TypeId;
                case -5000130: return GroupTypeId.Ifc.TypeId;
                case -5000131: return GroupTypeId.CurtainGridVert.TypeId;
                // -5000132 is skipped, so it has no mapping.
                case -5000133: return GroupTypeId.CurtainGrid1.TypeId;
                case -5000134: return GroupTypeId.CurtainGridHoriz.TypeId;
                case -5000135: return GroupTypeId.CurtainGrid2.TypeId;
                case -5000136: return GroupTypeId.CurtainMullionVert.TypeId;
                case -5000137: return GroupTypeId.CurtainMullion1.TypeId;
                case -5000138: return GroupTypeId.CurtainMullionHoriz.TypeId;
                case -5000139: return GroupTypeId.CurtainMullion2.TypeId;
                case -5000140: return GroupTypeId.CurtainGrid.TypeId;
                case -5000141: return GroupTypeId.RebarSystemLayers.TypeId;
                // -5000142 likewise has no case.
                case -5000143: return GroupTypeId.RebarArray.TypeId;
                case -5000144: return GroupTypeId.AnalyticalModel.TypeId;
                case -5000145: return GroupTypeId.TranslationIn.TypeId;
                case -5000146: return GroupTypeId.RotationAbout.TypeId;
                case -5000147: return GroupTypeId.FireProtection.TypeId;
                case -5000148: return GroupTypeId.Title.TypeId;
                case -5000149: return GroupTypeId.TrussFamilyVertWeb.TypeId;
                case -5000150: return GroupTypeId.TrussFamilyDiagWeb.TypeId;
                case -5000151: return GroupTypeId.TrussFamilyTopChord.TypeId;
                case -5000152: return GroupTypeId.TrussFamilyBottomChord.TypeId;
                case -5000153: return GroupTypeId.Profile.TypeId;
                case -5000154: return GroupTypeId.Profile1.TypeId;
                case -5000155: return GroupTypeId.Profile2.TypeId;
                case -5000156: return GroupTypeId.GreenBuilding.TypeId;
                case -5000157: return GroupTypeId.PatternApplication.TypeId;
                case -5000158: return GroupTypeId.LightPhotometrics.TypeId;
                case -5000159: return GroupTypeId.SlabShapeEdit.TypeId;
                case -5000160: return GroupTypeId.AnalysisResults.TypeId;
                case -5000161: return GroupTypeId.Display.TypeId;
                case -5000162: return GroupTypeId.CurtainGridU.TypeId;
                case -5000163: return GroupTypeId.CurtainGridV.TypeId;
                case -5000164: return GroupTypeId.AdskModelProperties.TypeId;
                case -5000165: return GroupTypeId.Area.TypeId;
                case -5000166: return GroupTypeId.ConceptualEnergyData.TypeId;
                case -5000167: return GroupTypeId.Fitting.TypeId;
                case -5000168: return GroupTypeId.EnergyAnalysisDetailedAndConceptualModels.TypeId;
                case -5000169: return GroupTypeId.EnergyAnalysisDetailedModel.TypeId;
                case -5000170: return GroupTypeId.EnergyAnalysisConceptualModel.TypeId;
                case -5000171: return GroupTypeId.Flexible.TypeId;
                case -5000172: return GroupTypeId.General.TypeId;
                case -5000173: return GroupTypeId.ElectricalCircuiting.TypeId;
                case -5000174: return GroupTypeId.Data.TypeId;
                case -5000175: return GroupTypeId.ConceptualEnergyDataBuildingServices.TypeId;
                case -5000176: return GroupTypeId.RailingSystemFamilyTopRail.TypeId;
                case -5000177: return GroupTypeId.RailingSystemFamilyHandrails.TypeId;
                case -5000178: return GroupTypeId.RailingSystemFamilySegmentPattern.TypeId;
                case -5000179: return GroupTypeId.RailingSystemSegmentPatternRepeat.TypeId;
                case -5000180: return GroupTypeId.RailingSystemSegmentPatternRemainder.TypeId;
                case -5000181: return GroupTypeId.RailingSystemSegmentPosts.TypeId;
                case -5000182: return GroupTypeId.RailingSystemSegmentUGrid.TypeId;
                case -5000183: return GroupTypeId.RailingSystemSegmentVGrid.TypeId;
                case -5000184: return GroupTypeId.Support.TypeId;
                case -5000185: return GroupTypeId.Visibility.TypeId;
                case -5000186: return GroupTypeId.OverallLegend.TypeId;
                case -5000187: return GroupTypeId.Insulation.TypeId;
                case -5000188: return GroupTypeId.Lining.TypeId;
                case -5000189: return GroupTypeId.SystemtypeRisedrop.TypeId;
                case -5000190: return GroupTypeId.AnalyticalAlignment.TypeId;
                case -5000191: return GroupTypeId.AnalyticalProperties.TypeId;
                case -5000192: return GroupTypeId.Nodes.TypeId;
                case -5000193: return GroupTypeId.Length.TypeId;
                case -5000194: return GroupTypeId.SplitProfileDimensions.TypeId;
                case -5000195: return GroupTypeId.StairsCalculatorRules.TypeId;
                case -5000196: return GroupTypeId.StairsTreadsRisers.TypeId;
                case -5000197: return GroupTypeId.Termination.TypeId;
                case -5000198: return GroupTypeId.RailingSystemSecondaryFamilyHandrails.TypeId;
                case -5000199: return GroupTypeId.StairsOpenEndConnection.TypeId;
                case -5000200: return GroupTypeId.StairsSupports.TypeId;
                case -5000201: return GroupTypeId.StairsWinders.TypeId;
                case -5000202: return GroupTypeId.ContinuousrailBeginBottomExtension.TypeId;
                case -5000203: return GroupTypeId.ContinuousrailEndTopExtension.TypeId;
                case -5000204: return GroupTypeId.SegmentsFittings.TypeId;
                case -5000205: return GroupTypeId.DivisionGeometry.TypeId;
                case -5000206: return GroupTypeId.GeometryPositioning.TypeId;
                case -5000207: return GroupTypeId.Reference.TypeId;
                case -5000208: return GroupTypeId.FabricationProductData.TypeId;
                // -5000209 has no case, so the run resumes at -5000210.
                case -5000210: return GroupTypeId.Forces.TypeId;
                case -5000211: return GroupTypeId.Moments.TypeId;
                case -5000212: return GroupTypeId.PrimaryEnd.TypeId;
                case -5000213: return GroupTypeId.SecondaryEnd.TypeId;
                case -5000214: return GroupTypeId.ReleasesMemberForces.TypeId;
                // -5000215 is not mapped either.
                case -5000216: return GroupTypeId.EnergyAnalysisBuildingData.TypeId;
                case -5000217: return GroupTypeId.EnergyAnalysisRoomSpaceData.TypeId;
                case -5000218: return GroupTypeId.EnergyAnalysisBldgConsMtlThermalProps.TypeId;
                case -5000219: return GroupTypeId.EnergyAnalysisAdvanced.TypeId;
                case -5000220: return GroupTypeId.RouteAnalysis.TypeId;
                case -5000221: return GroupTypeId.Geolocation.TypeId;
                // -5000222 through -5000224 are absent, so these last entries start at -5000225.
                case -5000225: return GroupTypeId.CouplerArray.TypeId;
                case -5000226: return GroupTypeId.StructuralSectionGeometry.TypeId;
                case -5000227: return GroupTypeId.ElectricalEngineering.TypeId;
                case -5000228: return GroupTypeId.ElectricalAnalysis.TypeId;
                case -5000229: return GroupTypeId.LifeSafety.TypeId;
                case -5000230: return GroupTypeId.WallCrossSection.TypeId;
                case -5000231: return GroupTypeId.Underlay.TypeId;
                case -5000232: return GroupTypeId.ToposolidSubdivision.TypeId;
                // -5000233 is the last id in both the switch and the array below.
                case -5000233: return GroupTypeId.Alignment.TypeId;
            }
            // This is reached only for ids with no case above, and the constructor stores it as
            // ForgeId without raising an error.
            return string.Empty;
        }

        /// <summary>
        /// Builds a fresh list on every call, with one ParameterGroup per id in the array below and
        /// in array order. Each construction runs the table lookup, ParameterUtils.GetUniqueId and
        /// GroupTypeIdHelper.GetTypeId, so the 123 ids mean 123 calls of each.
        /// </summary>
        public static List<ParameterGroup> GetAllParameterGroups()
        {
            // These 123 ids match the switch cases exactly, with the same gaps. Adding a group
            // means adding it both here and in ParameterNameFromId, because otherwise it is either
            // never listed or listed with an empty ForgeId.
            var groupIds = new[]
            {
                -1,
                -5000100, -5000101,
                -5000103, -5000104, -5000105, -5000106, -5000107, -5000108, -5000109, -5000110,
                -5000111, -5000112, -5000113, -5000114,
                -5000119, -5000120, -5000121, -5000122, -5000123, -5000124, -5000125, -5000126,
                -5000127, -5000128, -5000129, -5000130, -5000131,
                -5000133, -5000134, -5000135, -5000136, -5000137, -5000138, -5000139, -5000140, -5000141,
                -5000143, -5000144, -5000145, -5000146, -5000147, -5000148, -5000149, -5000150,
                -5000151, -5000152, -5000153, -5000154, -5000155, -5000156, -5000157, -5000158,
                -5000159, -5000160, -5000161, -5000162, -5000163, -5000164, -5000165, -5000166,
                -5000167, -5000168, -5000169, -5000170, -5000171, -5000172, -5000173, -5000174,
                -5000175, -5000176, -5000177, -5000178, -5000179, -5000180, -5000181, -5000182,
                -5000183, -5000184, -5000185, -5000186, -5000187, -5000188, -5000189, -5000190,
                -5000191, -5000192, -5000193, -5000194, -5000195, -5000196, -5000197, -5000198,
                -5000199, -5000200, -5000201, -5000202, -5000203, -5000204, -5000205, -5000206,
                -5000207, -5000208,
                -5000210, -5000211, -5000212, -5000213, -5000214,
                -5000216, -5000217, -5000218, -5000219, -5000220, -5000221,
                -5000225, -5000226, -5000227, -5000228, -5000229, -5000230, -5000231, -5000232, -5000233
            };

            // No id is filtered out, so the list always holds one entry per array element,
            // including -1.
            var parameterGroups = new List<ParameterGroup>();
            // Nothing checks for repeats, so a duplicate id in the array would produce two
            // instances with the same Id.
            foreach (var groupId in groupIds)
            {
                parameterGroups.Add(new ParameterGroup(groupId));
            }
            return parameterGroups;
        }
        
    }
}
