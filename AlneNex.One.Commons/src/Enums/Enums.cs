/*
 * Holds the add-in's shared choice sets: message box button layouts and the results a box can
 * return, the outcome reported for a Revit transaction, and how close buttons are displayed. The
 * types carry no behavior, so their meaning lies only in their member values. ReportStates and
 * ButtonStates are Serializable, so their member order fixes the numbers that get stored.
 */
using System;

namespace AlneNex.One.Commons.Enums
{
    /// <summary>
    /// Message box standard result buttons combinations.
    /// </summary>
    public enum MessageBoxButtons
    {
        /// <summary>
        /// Tha message box contains one button: OK.
        /// </summary>
        OK,

        /// <summary>
        /// The message box contains two buttons: OK and Cancel.
        /// </summary>
        OKCancel,

        /// <summary>
        /// The message box contains two buttons: Yes and No.
        /// </summary>
        YesNo = 4,

        /// <summary>
        /// Tha message box contains one button: Cancel.
        /// </summary>
        Cancel = 5,
    }

    /// <summary>
    /// The values match WPF's System.Windows.MessageBoxResult (None 0, OK 1, Cancel 2, Yes 6, No
    /// 7), so a cast between the two keeps the meaning.
    /// </summary>
    public enum MessageBoxResult
    {
        /// <summary>
        /// Nothing is returned from the message box; that is, the message
        ///    box was closed without a button being clicked.
        /// </summary>
        None = 0,

        /// <summary>
        /// The message box return value is OK.
        /// </summary>
        OK = 1,

        /// <summary>
        /// The message box return value is Cancel.
        /// </summary>
        Cancel = 2,

        /// <summary>
        /// The message box return value is Yes.
        /// </summary>
        Yes = 6,

        /// <summary>
        /// The message box return value is No.
        /// </summary>
        No = 7,
    }

    /// <summary>
    /// Represents the reported result of a Revit <see cref="Autodesk.Revit.DB.Transaction"/>.
    /// </summary>
    [Serializable]
    public enum ReportStates
    {
        /// <summary>
        /// The implicit values are 0, 1 and 2, so inserting a member above another renumbers it.
        /// </summary>
        Successful,
        Warning,
        Error
    }

    /// <summary>
    /// Options for how the close buttons are displayed.
    /// </summary>
    [Serializable]
    public enum ButtonStates
    {
        All,
        ImageAndClose,
        CloseOnly
    }
}
