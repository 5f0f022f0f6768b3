/*
 * Selectable batch action entry that pairs a BatchActionEnum value with a hidden flag on top of
 * the shared combo-box base.
 */
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
    {
    public partial class BatchAction : CmbBase
        {
        public BatchAction()
            {
            }


        public bool IsHidden { get; set; }
        public BatchActionEnum BatchActionEnum { get; set; }

        }
    }
