/*
 * Holds one MappingEnum choice. DataTypeToBoolConverter reads it and disables the value field when
 * Map is New.
 */
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models.Enums;


namespace AlneNex.One.ParaManager.Models
    {
    public partial class MappingParameter : PredefinedElementBase

        {
        private MappingEnum map;

        public MappingParameter()
            {

            }

        public MappingEnum Map
            {
            get { return map; }
            set { map = value; }
            }
        }
    }
