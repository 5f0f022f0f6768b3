/*
 * Parameter group entry that adds a group id string and a hidden flag to PredefinedElementBase.
 * Both are plain stored values without change notification.
 */
using AlneNex.One.ParaManager.Core.Base;


namespace AlneNex.One.ParaManager.Models
    {
    public partial class GroupInfo : PredefinedElementBase
        {


        private string groupId;
        private bool ishidden;

        public GroupInfo()
            {
            }

        /// <summary>
        /// The id is stored exactly as given; nothing here checks its format.
        /// </summary>
        public string GroupId
            {
            get
                {
                return groupId;
                }
            set
                {
                groupId = value;
                }
            }

        public bool IsHidden
            {
            get
                {
                return ishidden;
                }
            set
                {
                ishidden = value;
                }
            }
        }
    }
