/*
 * Wraps one sheet and fetches its title block, placed viewports, schedule instances and detail
 * elements only on first read, through loader delegates that the caller assigns. Each lazy
 * property calls its loader once, caches the result and returns the cache after that. The title
 * block type and center are derived from the cached title block. Loaders must be set before the
 * first read: a read with no loader returns null and caches nothing, but the derived type and
 * center cache their fallback values for good.
 */
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews;
using AlneNex.Revit.SheetsAndViews.Models;
using System;
using System.Collections.Generic;
using UV = AlneNex.Revit.SheetsAndViews.Models.UV;

namespace Markers
{
    internal class SheetModel
    {
        private FamilyInstance _titleBlock;
        private ElementId _titleBlockTypeId;
        private UV? _titleBlockCenter;

        private IList<Viewport> _placedViewports;
        private IList<ElementId> _scheduleInstances;
        private IList<ElementId> _detailElements;

        private ViewSheet _sheet;

        public SheetModel(ViewSheet sheet)
        {
            this._sheet = sheet;
        }

        public ViewSheet Sheet { get => this._sheet; set => this._sheet = value; }

        /// <summary>
        /// Reads through the current Sheet, so assigning a different sheet changes this id, while
        /// the cached title block and lists are not reset.
        /// </summary>
        public ElementId SheetId => this._sheet.Id;
        public FamilyInstance TitleBlock
        {
            get
            {
                if (this._titleBlock == null)
                {
                    this._titleBlock = this._titleBlockCollector?.Invoke();
                }

                return this._titleBlock;
            }
        }
        public ElementId TitleBlockTypeId
        {
            get
            {
                if (this._titleBlockTypeId == null)
                {
                    // Caches InvalidElementId when no title block is found, so a loader assigned
                    // after this first read never changes the result.
                    this._titleBlockTypeId = this.TitleBlock?.GetTypeId() ?? ElementId.InvalidElementId;
                }

                return this._titleBlockTypeId;
            }
        }
        public UV TitleBlockCenter
        {
            // Computed once from the title block's location point through ToUV; with no title
            // block it caches (0, 0). The cast throws if the title block's Location is not a
            // LocationPoint.
            get => this._titleBlockCenter ?? (this._titleBlockCenter = this.TitleBlock != null ? ((LocationPoint)this.TitleBlock.Location).Point.ToUV() : new UV()).Value;
        }
        public IList<Viewport> PlacedViewports
        {
            get
            {
                if (this._placedViewports == null)
                {
                    this._placedViewports = this._placedViewportsCollector?.Invoke();
                }

                return this._placedViewports;
            }
        }
        public IList<ElementId> ScheduleInstances
        {
            get
            {
                if (this._scheduleInstances == null)
                {
                    this._scheduleInstances = this._scheduleInstancesCollector?.Invoke();
                }

                return this._scheduleInstances;
            }
        }
        public IList<ElementId> DetailElements
        {
            get
            {
                if (this._detailElements == null)
                {
                    this._detailElements = this._detailElementsCollector?.Invoke();
                }

                return this._detailElements;
            }
        }

        private Func<FamilyInstance> _titleBlockCollector;
        private Func<IList<Viewport>> _placedViewportsCollector;
        private Func<IList<ElementId>> _scheduleInstancesCollector;
        private Func<IList<ElementId>> _detailElementsCollector;

        public Func<FamilyInstance> TitleBlockLoader { get => this._titleBlockCollector; set => this._titleBlockCollector = value; }
        public Func<IList<Viewport>> PlacedViewportsLoader { get => this._placedViewportsCollector; set => this._placedViewportsCollector = value; }
        public Func<IList<ElementId>> ScheduleInstancesLoader { get => this._scheduleInstancesCollector; set => this._scheduleInstancesCollector = value; }
        public Func<IList<ElementId>> DetailElementsLoader { get => this._detailElementsCollector; set => this._detailElementsCollector = value; }
    }
}
