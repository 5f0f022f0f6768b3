/*
 * The rest of AssociateFamilyParameter: the names the nested parameter rows give its values (the
 * host parameter's id and name, its type/instance mapping) and whether an added entry may be
 * removed. Written from those callers.
 */
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class AssociateFamilyParameter
    {
        public long FamilyParameterId
        {
            get => ID;
            set => ID = value;
        }

        public string ExternalParameterName
        {
            get => Name;
            set => Name = value;
        }

        public MappingEnum Map
        {
            get => ParameterType;
            set => ParameterType = value;
        }

        public bool CanDelete { get; set; }
    }
}
