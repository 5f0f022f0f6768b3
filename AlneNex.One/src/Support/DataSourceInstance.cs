/*
 * Describes one data source instance by definition id, instance name, workspace location, file
 * path and a new-version flag, and keeps static state shared by all instances. Cache is one
 * process-wide list whose setter replaces the whole list, and a private static slot holds a single
 * instance.
 */
using System.Collections.Generic;
using AlneNex.One.TGDatabaseLayer;

namespace Support
{
    internal class DataSourceInstance
    {
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to it at once; assigning
        /// Cache swaps in another list, which may be null.
        /// </summary>
        private static List<DataSourceInstance> cache = new List<DataSourceInstance>();
        private string dataSourceDefinitionId;
        private string instanceName;
        private string workspaceLocation;
        private string filePath;
        private bool isNewVersion;

        /// <summary>
        /// Reached only through the private _newVersionInstance property, so code outside this
        /// class can neither read nor set it.
        /// </summary>
        private static DataSourceInstance newVersionInstance;

        internal static List<DataSourceInstance> Cache
        {
            get { return cache; }
            set { cache = value; }
        }
        internal string DataSourceDefinitionId
        {
            get { return dataSourceDefinitionId; }
            set { dataSourceDefinitionId = value; }
        }
        public string InstanceName
        {
            get { return instanceName; }
            set { instanceName = value; }
        }
        public string WorkspaceLocation
        {
            get { return workspaceLocation; }
            set { workspaceLocation = value; }
        }
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        public bool IsNewVersion
        {
            get { return isNewVersion; }
            set { isNewVersion = value; }
        }
        private static DataSourceInstance _newVersionInstance
        {
            get { return newVersionInstance; }
            set { newVersionInstance = value; }
        }
    }
}
