/*
 * Event arguments that carry one UpdateStates value, fixed at construction and read back through
 * GetInfo.
 */
using System;
using AlneNex.One.ReOrdering.Core.Models.Enums;

namespace AlneNex.One.ReOrdering.Core.Utils.Delegates
{
    public class MyEventArgs : EventArgs
    {
        private readonly UpdateStates _updateState;

        public MyEventArgs(UpdateStates updateStates)
        {
            _updateState = updateStates;
        }

        public UpdateStates GetInfo()
        {
            return _updateState;
        }
    }
}
