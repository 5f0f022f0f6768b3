/*
 * Holds the settings for the family folders and builds, for each configured root folder, a tree of
 * sub-folders down to SubFolderDepth levels. Only folders that are sub-repositories, or that have
 * one somewhere below them, stay in the tree.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace AlneNex.One.FamilyReviser.Models
{
	[Serializable]
	public class RepositorySettings : ModelBase, IRepositorySettings
	{
		public RepositorySettings()
		{
			RepoList = new List<RepositoryInfo>();
			this.MaximumBackups = 10;
			this.SubFolderDepth = 1;
		}

		public bool IsDeleteBackup { get; set; }
		public int MaximumBackups { get; set; }
		public int SubFolderDepth { get; set; }
		public bool ExportByCategory { get; set; }
		public List<RepositoryInfo> RepoList { get; set; }

		/// <summary>
		/// Rebuilds each root's child list in place. A root folder that no longer exists keeps its
		/// old list, and an error on one root is logged and skipped so that the other roots still
		/// load.
		/// </summary>
		public List<RepositoryInfo> GetRepositoryByDepth()
		{
			foreach (RepositoryInfo ri in RepoList.ToList())
			{
				try
				{
					if (Directory.Exists(ri.Location))
					{
						ri.Children = GetRepoRecursively(ri.Location, 0);
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex);
				}
			}
			return RepoList;
		}

		public List<RepositoryInfo> GetRepoRecursively(string folderpath, int depthIndex)
		{
			var mylist = new List<RepositoryInfo>();
			// Depth 0 lists the root's direct sub-folders, so with the default SubFolderDepth of 1
			// no deeper levels are scanned. A depth of 0 or less returns an empty list.
			if (depthIndex >= SubFolderDepth)
			{
				return mylist;
			}

			var folderpaths = Directory.GetDirectories(folderpath);
			for (int i = 0; i < folderpaths.Length; i++)
			{
				var RepoInfo = new RepositoryInfo(folderpaths[i]);
				RepoInfo.Children = GetRepoRecursively(RepoInfo.Location, depthIndex + 1);
				// Keeping parents that have kept children means a plain folder stays in the tree
				// when one of its descendants is a sub-repository.
				if ((RepoInfo.IsValid() && RepoInfo.HasFamily()) || RepoInfo.Children.Count > 0) mylist.Add(RepoInfo);
			}
			return mylist;
		}
	}
}
