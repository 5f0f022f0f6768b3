// Revit API stand-in (host program): the built-in parameters used (values as in Revit's enumeration).
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter : long
    {
        INVALID = -1,
        ALL_MODEL_MARK = -1001203,
        ALL_MODEL_TYPE_COMMENTS = -1010103,
        ELEM_PARTITION_PARAM = -1002067,
        RELATED_LEVEL_PARAM = -1007105,
        ROOM_NAME = -1006917,
        ROOM_NUMBER = -1006916,
        VIEW_PHASE = -1012101,
        SHEET_NAME = -1007401,
        SHEET_NUMBER = -1007400,
        SHEET_WIDTH = -1007404,
        SHEET_HEIGHT = -1007405,
        SHEET_COLLECTION = -1007450,
        SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM = -1002052,
        SYMBOL_FAMILY_NAME_PARAM = -1002002,
        TEXT_SIZE = -1005081,
        TEXT_FONT = -1005082,
        TEXT_STYLE_BOLD = -1005083,
        TEXT_STYLE_ITALIC = -1005084,
        VIEWER_BOUND_ACTIVE = -1153010,
        VIEWER_VOLUME_OF_INTEREST_CROP = -1006964,
        VIEWPORT_SHEET_NUMBER = -1150435,
        VIEWPORT_DETAIL_NUMBER = -1150431,
        VIEW_TEMPLATE = -1153006,
        VIEW_NAME = -1005130,
        WALL_KEY_REF_PARAM = -1001103,
        RBS_FAB_PRINT_PARAM_MARK_ONE = -1140540,
        RBS_FAB_PRINT_PARAM_MARK_TWO = -1140541,
    }
}
