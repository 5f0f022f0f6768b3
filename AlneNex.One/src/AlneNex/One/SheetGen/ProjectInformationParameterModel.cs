/*
 * Adds an UpdateStates Status to a parameter model, so a project information parameter carries its
 * own matched or modified state.
 */

namespace AlneNex.One.SheetGen
{
    public class ProjectInformationParameterModel:ParameterModel
    {
        public ProjectInformationParameterModel(SelectionParameter selectionParameter) : base(selectionParameter)
        {
        }

        private UpdateStates _status;

        public UpdateStates Status
        {
            get { return _status; }
            set => SetProperty(ref _status, value);
        }
    }
}
