/*
 * Folder-removal helpers for uninstall. RemoveFolder deletes one tree recursively,
 * RobustFolderRemover deletes every nested folder deepest-first before the root, and
 * DeleteEmptyDirectories prunes only empty folders bottom-up. Every method catches errors and logs
 * them to the session instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace AlneNex.CustomActions.Helpers
{
    public static class FolderUtil
    {
        public static string CommonAppDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }

        /// <summary>
        /// Missing folders are skipped, and any delete error is logged and not rethrown.
        /// </summary>
        public static void RemoveFolder(Session session, string folderPath)
        {
            try
            {
                if (Directory.Exists(folderPath))
                { 
                    Directory.Delete(folderPath, true);
                }
            }
            catch (Exception e)
            {
                session.Log(e.ToString());
            }
        }

        internal static void RobustFolderRemover(Session session, string folderPath)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                    return;

                // Ordering by path length, longest first, removes children before parents, so
                // C:\a\b\c (8 chars) goes before C:\a\b (6). Because each folder has its own try
                // in RemoveFolder, one that fails does not stop its siblings.
                var subFolders = Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories).OrderByDescending((d) => d.Length);

                foreach (var subFolder in subFolders)
                {
                    RemoveFolder(session, subFolder);
                }

                RemoveFolder(session, folderPath);
            }
            catch (Exception e)
            {
                session.Log(e.ToString());
            }
        }

        /// <summary>
        /// Returns true when the folder ends up empty or deleted. Children are always passed
        /// deleteRoot true, so only the top folder survives when the caller leaves deleteRoot
        /// false.
        /// </summary>
        public static bool DeleteEmptyDirectories(string directoryPath, Session session,
            bool deleteRoot = false)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    return false;
                }

                // Recursively delete empty subdirectories
                foreach (string subDirectoryPath in Directory.EnumerateDirectories(directoryPath))
                {
                    DeleteEmptyDirectories(subDirectoryPath, session, true);
                }

                // Checked after the recursion, so folders emptied by deleting their children count
                // as empty.
                bool directoryIsEmpty = !Directory.EnumerateFileSystemEntries(directoryPath).Any();

                if (directoryIsEmpty && deleteRoot)
                {
                    Directory.Delete(directoryPath);
                    return true;
                }

                return directoryIsEmpty;
            }
            catch (Exception ex)
            {
                session.Log(string.Format("Failed to clean directory '{0}': {1}", directoryPath, ex));
                return false;
            }
        }
    }
}
