/*
 * Base for wrappers around an element placed on a sheet: it keeps the element and its id, lets the
 * caller set the view, sheet and title block, and computes two corner points lazily. The
 * viewport's min point comes from the subclass, and the title block's min point comes from its 2D
 * extent in the sheet.
 */
using Autodesk.Revit.DB;
using System;

namespace Markers
{
    internal abstract class PortBase<T> : IPlaceViewContext where T : Element
    {
        private XYZ _viewPortMinPoint;
        private XYZ _blockMinPoint;
        private readonly Int64 _portElementId;

        private readonly T _portElementT;

        protected PortBase(T portElement)
        {
            // Throws on null before any field is set; the id value is captured once, at
            // construction.
            Element element = portElement ?? throw new ArgumentNullException(nameof(portElement));
            this._portElementT = portElement;
            this._portElementId = element.Id.Value;
        }

        protected abstract XYZ ComputeViewPortMinPoint();

        public Int64 PortElementId => this._portElementId;
        public Element PortElement => this._portElementT;
        public T PortElementAsT => this._portElementT;
        public View View { get; set; }
        public ViewSheet Sheet { get; set; }
        public FamilyInstance SheetTitleBlock { get; set; }

        public XYZ ViewPortMinPoint => this._viewPortMinPoint ?? (this._viewPortMinPoint = this.ComputeViewPortMinPoint());
        public XYZ BlockMinPoint
        {
            get
            {
                if (this._blockMinPoint == null)
                {
                    if (this.SheetTitleBlock != null)
                    {
                        this._blockMinPoint = this.SheetTitleBlock.get_BoundingBox(this.Sheet)?.Min;
                    }
                }

                return this._blockMinPoint;
            }
        }
    }
}
