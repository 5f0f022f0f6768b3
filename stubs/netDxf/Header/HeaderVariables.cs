// Replacement for netDxf (outside library, not served): the drawing's header variables.
namespace netDxf.Header
{
    public enum DxfVersion { Unknown, AutoCad12, AutoCad2000, AutoCad2004, AutoCad2007, AutoCad2010, AutoCad2013, AutoCad2018 }

    public class HeaderVariables
    {
        public DxfVersion AcadVer { get; set; } = DxfVersion.AutoCad2000;
    }
}
