/*
 * How the parameter tool was started: on a family document (family editing) or on a project.
 * Written from CreateParameterEventHandler, which branches on it.
 */
namespace AlneNex.One.ParaManager.Core
{
    public static class PluginSetting
    {
        public static bool FamilyEdit => GlobalProperties.IsFamilyDocument;
    }
}
