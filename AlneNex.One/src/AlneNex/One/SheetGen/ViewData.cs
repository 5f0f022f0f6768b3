/*
 * Keeps a drawing view's identifier, name, template and kind as plain stored properties, while
 * DisplayName is worked out again by helper calls each time it is read.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

#nullable disable

namespace AlneNex.One.SheetGen
{
	public class ViewData : ModelBase
	{
		private string displayName;

		private string name;

		private long viewId;

		private string viewTemplate;

		private ViewType type;

		/// <summary>
		/// Runs helper calls on this instance before and after displayName is reset.
		/// </summary>
		public ViewData()
		{
			Support.wyd.cqrf(this, "");
			displayName = "";
			Support.SheetSlot350.cmzr(this, Support.InstanceHolder0605.crll());
		}

		public string DisplayName
		{
			get
			{
				ViewData viewData = this;
				string value;
				// When the check passes on the helper result, that result is swapped for another
				// helper value.
				if (Support.Singleton107.ciiu(Support.SingletonHolder1295.cozg(this)))
				{
					value = Support.InstanceHolder0605.crll();
				}
				else
				{
					value = Support.SingletonHolder1295.cozg(this);
				}
				// Each read overwrites the field, so the getter's result never depends on an
				// earlier set.
				viewData.displayName = value;
				return displayName;
			}
			set
			{
				displayName = value;
				Support.PropertyChangeNotifier.bpuz(this, "DisplayName");
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public long ViewId
		{
			get
			{
				return viewId;
			}
			set
			{
				viewId = value;
			}
		}

		public string ViewTemplate
		{
			get
			{
				return viewTemplate;
			}
			set
			{
				viewTemplate = value;
			}
		}

		public ViewType Type
		{
			get
			{
				return type;
			}
			// Only code inside this assembly can change the view kind.
			internal set
			{
				type = value;
			}
		}
	}
}
