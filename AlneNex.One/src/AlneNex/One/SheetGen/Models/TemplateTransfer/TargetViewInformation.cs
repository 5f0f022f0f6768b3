/*
 * Names the view, its type and its document where a template setting could not be applied.
 */
namespace AlneNex.One.SheetGen;

public class TargetViewInformation
{
    public string ViewType { get; set; }

    public string ViewName { get; set; }

    public string DocumentName { get; set; }
}
