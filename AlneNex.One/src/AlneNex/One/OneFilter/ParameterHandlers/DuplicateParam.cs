/*
 * Holds a lazily built, shared table of parameter id groups; each entry lists ids to check, ids to
 * remove and a RemoveAllInType flag. BuildDefaultDuplicateParams fills the static list on the
 * first call and returns that same list on every later call. Any change a caller makes to the list
 * is therefore seen by all later callers.
 */
using AlneNex.One.OneFilter.ParameterHandlers;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter.ParameterHandlers
{
    public class DuplicateParam
    {
        #region Fields
        private bool _removeAllInType;
        /// <summary>
        /// Null until the first BuildDefaultDuplicateParams call; after that it keeps the same
        /// instance and is never rebuilt or cleared in this class.
        /// </summary>
        private static List<DuplicateParam> _duplicateParamList;
        #endregion

        #region Properties

        /// <summary>
        /// Both lists start empty, so a new entry is usable without assigning them.
        /// </summary>
        public List<long> CheckParams { get; set; } = new List<long>();
        public List<long> RemoveParams { get; set; } = new List<long>();

        public bool RemoveAllInType { get => _removeAllInType; set => _removeAllInType = value; }
        #endregion

        internal static List<DuplicateParam> BuildDefaultDuplicateParams()
        {

            // The null check makes the build happen only once; later calls go straight to the
            // return.
            if (_duplicateParamList == null)
            {
                _duplicateParamList = new List<DuplicateParam>();

                var param = new DuplicateParam();

                // The ids are stored exactly as written. In every entry, each RemoveParams id also
                // appears in that entry's CheckParams.
                param.CheckParams.Add(-1001352);
                param.CheckParams.Add(-1001952);
                param.CheckParams.Add(-1002062);


                param.RemoveParams.Add(-1002062);
                _duplicateParamList.Add(param);

                // The variable is reused, but each new DuplicateParam replaces it only after the
                // previous one was added, so every entry keeps its own lists.
                param = new DuplicateParam();
                param.RemoveAllInType = true;
                param.CheckParams.Add(-1140362);
                param.CheckParams.Add(-1140363);


                param.RemoveParams.Add(-1140363);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.CheckParams.Add(-1002051);
                param.CheckParams.Add(-1139999);

                param.CheckParams.Add(-1012109);


                param.RemoveParams.Add(-1012109);
                param.RemoveParams.Add(-1139999);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.CheckParams.Add(-1012106);
                param.CheckParams.Add(-1002052);
                param.CheckParams.Add(-1139998);


                param.RemoveParams.Add(-1012106);
                param.RemoveParams.Add(-1139998);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.CheckParams.Add(-1002050);
                param.CheckParams.Add(-1139997);

                param.RemoveParams.Add(-1139997);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.CheckParams.Add(-1007401);
                param.CheckParams.Add(-1006601);

                param.RemoveParams.Add(-1006601);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.CheckParams.Add(-1005176);
                param.CheckParams.Add(-1005199);

                param.RemoveParams.Add(-1005199);
                _duplicateParamList.Add(param);

                // The last two entries each check a single id and remove that same id, with
                // RemoveAllInType set. Nine entries are built in all, three of them with the flag.
                param = new DuplicateParam();
                param.RemoveAllInType = true;
                param.CheckParams.Add(-1012806);

                param.RemoveParams.Add(-1012806);
                _duplicateParamList.Add(param);

                param = new DuplicateParam();
                param.RemoveAllInType = true;
                param.CheckParams.Add(-1012805);

                param.RemoveParams.Add(-1012805);
                _duplicateParamList.Add(param);
            }

            return _duplicateParamList;
        }

    }

}
