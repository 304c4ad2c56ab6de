/*
 * Models a named folder with child folders and flattens the tree into backslash-joined relative
 * paths, each parent before its children. The public AllPaths starts at the bare name and passes
 * the accumulated prefix down to the private overload.
 */
using System.Collections.Generic;
using System;
using Tools;

namespace Tools
{
  internal class uFolder
    {
      internal uFolder(string pName)
        {
          m_Name = pName;
          m_subFolders = new List<uFolder>();
        }

      internal void AddFolder(uFolder pFolderName)
        {
          // Contains compares references here, so only adding the same instance twice throws;
          // another instance with the same name is accepted.
          if (!m_subFolders.Contains(pFolderName))
            {
              m_subFolders.Add(pFolderName);
            }
          else
            {
              throw new Exception("Folder with specified name already exist");
            }
        }

      internal void Reset()
        {
          // Each child empties its own subtree before this list is cleared.
          foreach(uFolder folder in m_subFolders)
          {
            folder.Reset();
          }
          m_subFolders.Clear();
        }

      internal string[] AllPaths()
        {
          List<string> paths = new List<string>();
          paths.Add(m_Name);
          foreach (uFolder folder in m_subFolders)
            {
              paths.AddRange(folder.AllPaths(m_Name));
            }
          return paths.ToArray();
        }

      private string[] AllPaths(string pFather)
        {
          List<string> paths = new List<string>();
          // Example: DT with child DT1 yields "DT" then "DT\DT1"; a grandchild X would add
          // "DT\DT1\X".
          paths.Add(pFather +"\\"+ m_Name);
          foreach (uFolder folder in m_subFolders)
            {
              paths.AddRange(folder.AllPaths(pFather + "\\" + m_Name));
            }
          return paths.ToArray();
        }
      
      string m_Name;
      List<uFolder> m_subFolders;
    }
}
