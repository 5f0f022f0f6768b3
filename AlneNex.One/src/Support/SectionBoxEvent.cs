/*
 * Runs one queued section box request inside a named document transaction. Execute creates or
 * toggles the box according to the command flag. On success, when elements were set, it passes
 * their ids and the isolate flag to HidePanel. Any exception marks the request as failed. It
 * always reports the outcome through TaskFinished and attaches the settings' view as the
 * duplicated view only when duplication was requested and succeeded.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Revit;
using AlneNex.One.Revit.Interfaces;
using AlneNex.One.Revit.SectionBox.Models;
using AlneNex.One.Revit.SectionBox.Services;
using AlneNex.One.Revit.SectionBox.Static.Extensions;
using AlneNex.One.SectionBox.ExternalEvents;
using AlneNex.One.SectionBox.Models.Enums;
using ExternalEventInfo = AlneNex.One.Commons.Core.ExternalEventInfo;

namespace Support;

internal partial class SectionBoxEvent : ExternalEventInfo
{
    #region Fields

    private readonly SectionBoxSettings _sectionBox;
    private readonly SectionBoxCommand _methodFlag;
    private readonly bool _isDuplicate;
    private readonly bool _isIsolated;
    private readonly string _duplicatedName;
    private string _transactionNamePrefix;
    #endregion Fields

    #region Constructors

    public SectionBoxEvent(SectionBoxSettings sectionBox, SectionBoxCommand methodFlag, bool isDuplicate,
        string duplicateName, bool isolateChecked)
    {
        _sectionBox = sectionBox;
        _methodFlag = methodFlag;
        _isDuplicate = isDuplicate;
        _duplicatedName = duplicateName;
        _isIsolated = isolateChecked;
    }

    /// <summary>
    /// Used for toggling, where the duplicate and isolate flags stay false and the duplicate name
    /// stays null.
    /// </summary>
    public SectionBoxEvent(SectionBoxSettings sectionBox, SectionBoxCommand methodFlag)
    {
        _sectionBox = sectionBox;
        _methodFlag = methodFlag;
    }

    public SectionBoxEvent(SectionBoxCommand methodFlag)
    {
        _methodFlag = methodFlag;
    }

    #endregion Constructors

    public delegate void TaskFinishedHandler(ITaskFinishedArgs args);

    public event TaskFinishedHandler TaskFinished;

    public string TransactionNamePrefix
    {
        get => _transactionNamePrefix;
        set => _transactionNamePrefix = value;
    }

    #region Overrides

    public override void Execute(UIApplication app)
    {
        Logger.Enter();
        var uiDoc = app.ActiveUIDocument;
        var doc = uiDoc.Document;
        var success = false;
        SectionBoxTaskFinishedArgs taskFinishedArgs;
        try
        {
            // LogException is passed as the error callback, and the returned bool decides whether
            // the hide step and duplicate reporting happen.
            success = doc.ProcessTransaction(TransactionNamePrefix, () =>
            {
                // Any other flag value makes no change inside the transaction.
                switch (_methodFlag)
                {
                    case SectionBoxCommand.Create:
                        new SectionBoxService(_sectionBox, _isDuplicate, _duplicatedName, _isIsolated).Execute(app);
                        break;

                    case SectionBoxCommand.Toggle:
                        new SectionBoxToggleService().Execute(app);
                        break;
                }
            }, LogException);

            if (success)
            {
                // The null check skips hiding when no elements were set on the settings.
                if (_sectionBox.GetElements() != null)
                {
                    IsolationService.ProcessIsolation(uiDoc, TransactionNamePrefix,
                        _sectionBox.GetElements().Select(e => e.Id).ToList(), _isIsolated);
                }
            }
        }
        catch (Exception exception)
        {
            // Exceptions from the hide step or the transaction helper land here, so subscribers
            // still receive a failed result rather than nothing.
            success = false;
            LogException(exception);
        }

        taskFinishedArgs = new SectionBoxTaskFinishedArgs
        {
            IsSuccess = success,
        };
        if (success && _isDuplicate)
        {
            // GetView is read after the transaction, so the reported view is whatever the settings
            // hold once ApplySectionBox has run.
            taskFinishedArgs.DuplicatedView = _sectionBox.GetView();
        }

        TaskFinished?.Invoke(taskFinishedArgs);
        Logger.Exit();
    }

    #endregion Overrides
}
