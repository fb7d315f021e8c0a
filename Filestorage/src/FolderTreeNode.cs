/*
 * Tree node that carries a folder's id and login alongside its label. Name, the key
 * TreeNodeCollection lookups use, is the id for folder nodes and the name or login for the other
 * nodes.
 */
using System;
using System.Windows.Forms;
using Filestorage;

namespace Filestorage
{
	public class FolderTreeNode : TreeNode
	{
		public String FolderId;
		public String FolderLogin;

		public FolderTreeNode()
		{

		}

		public FolderTreeNode(FolderData Folder)
		{
			FolderId = Folder.FolderInformation.Id;
			Text = Folder.FolderName;
			String st = Folder.FolderInformation.Description;
			String FolderDescription = "";
			// Each LF becomes Environment.NewLine and each CR is dropped, so "a\r\nb" becomes "a"
			// + NewLine + "b".
			for (int i = 0; i < st.Length; i++)
			{
				if (st[i] == 10)
				{
					FolderDescription = FolderDescription + Environment.NewLine;
				}
				else if (st[i] != 13)
				{
					FolderDescription = FolderDescription + st[i];
				}
			}
			ToolTipText = FolderDescription;
			Name = FolderId;
			FolderLogin = Folder.FolderInformation.Login;
		}

		public FolderTreeNode(String FolderName)
		{
            FolderId = "";
			Text = FolderName;
			ToolTipText = "";
			Name = FolderName;
		}

		public FolderTreeNode(String FolderName, String FolderLogin)
		{
            FolderId = "";
			Text = FolderName;
			ToolTipText = "";
			Name = FolderLogin;
			this.FolderLogin = FolderLogin;
		}

		public FolderTreeNode(FolderTreeNode Node)
		{

		}
	}
}
