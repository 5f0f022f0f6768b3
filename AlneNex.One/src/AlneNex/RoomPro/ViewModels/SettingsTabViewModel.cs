/*
 * Abstract base for settings-tab view models that pairs a SettingsTab with a tab name and leaves
 * building model settings to subclasses through a try-pattern. Its helper picks the item from a
 * list whose trimmed name matches a given object's name. It falls back to a default name when no
 * object is given and to the first item when nothing matches. A tab counts as visible only while
 * the data manager holds model data for it.
 */
using System.Windows.Markup;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlneNex.RoomPro.UI.Controls;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.Commons.ViewModel;
using AlneNex.RoomPro.Interfaces;
using AlneNex.One.Revit;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;
using AlneNex.RoomPro.Revit;
using AlneNex.RoomPro.ViewModels;
using AlneNex.RoomPro.ViewModels.Commands;
using AlneNex.RoomPro.UI.Windows;
using System;
using Autodesk.Revit.Exceptions;
using Document = Autodesk.Revit.DB.Document;

namespace AlneNex.RoomPro.ViewModels
{
    #region UPDATE_SETTINGSTABVIEWMODEL

    public abstract class SettingsTabViewModel : ValidationViewModelBase
    {
        SettingsTab _settingsTab;
        string _tabName;

        public SettingsTab SettingsTab
        {
            get { return _settingsTab; }
            set
            {
                _settingsTab = value;
            }
        }

        public string TabName
        {
            get { return _tabName; }
            set
            {
                _tabName = value;
            }
        }

        /// <summary>
        /// Implementations report success by the return value and hand back the settings through
        /// the out parameter.
        /// </summary>
        internal abstract bool TryGetModelSettings(out IModelSettings modelSettings);
        protected SettingsTabViewModel()
        {

        }

        #region Methods

        /// <summary>
        /// Example: with items named "A " and "B", an obj named " B" matches "B" because both sides
        /// are trimmed; a null obj searches for the name in Strings.RoomPro_SingleTransferData; an
        /// empty list yields null. Item names must be non-null, since each is trimmed.
        /// </summary>
        protected T GetValidObject<T> (T obj, IEnumerable<T> objects) where T : ModelObject
        {
            var validObject = objects.FirstOrDefault(item => item.Name.Trim() == (obj?.Name.Trim() ?? Strings.RoomPro_SingleTransferData));
            if (validObject == null)
            { validObject = objects.FirstOrDefault(); }
            
            return validObject;
        }

        /// <summary>
        /// The model data found is discarded; only whether the lookup succeeds matters.
        /// </summary>
        internal bool SettingsTab_IsVisible()
        {
            return ApplicationAgent.Instance.DataManager.TryGetModelData(SettingsTab, out _);
        }

        #endregion
    }

    #endregion
}
