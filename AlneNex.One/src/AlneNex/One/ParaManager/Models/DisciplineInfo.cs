/*
 * Discipline entry that adds nothing to PredefinedElementBase beyond a public parameterless
 * constructor.
 */
using AlneNex.One.ParaManager.Core.Base;

namespace AlneNex.One.ParaManager.Models
    {
    public partial class DisciplineInfo : PredefinedElementBase
        {

        public DisciplineInfo()
            {

            }
        }
    }
