/*
 * Code-behind for the general options tab. The constructor only loads the XAML, which holds the
 * primary and secondary radio buttons.
 */
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.Commons.Models;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.TableGen.TableGen.Models;

namespace AlneNex.One.TableGen.TableGen.UI.UserControls
{
    public partial class GeneralTab
    {
        public GeneralTab()
        {
            InitializeComponent();
        }
    }
}
