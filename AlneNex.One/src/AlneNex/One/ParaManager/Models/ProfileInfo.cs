/*
 * Holds one profile's list of parameter descriptions as a combo entry.
 */
using AlneNex.One.ParaManager.Core.Base;

using System.Collections.Generic;

namespace AlneNex.One.ParaManager.Models
{
    public class ProfileInfo : CmbBase
    {
        public ProfileInfo()
        {
            // The list starts empty rather than null, so callers can add to it at once; the setter
            // still accepts null.
            ParameterInfos = new List<ParameterInfo>();
        }

        private List<ParameterInfo> _ParameterInfos;
        public List<ParameterInfo> ParameterInfos
        {
            get { return _ParameterInfos; }
            set { _ParameterInfos = value; }
        }
    }
}
