/*
 * A part of a window that shows itself according to the licence.
 */
namespace AlneNex.One.SheetGen.UI.Windows;

public interface ILicenseRequiredWindow
{
    void ApplyLicense(bool isLicenseValid);
}
