using System;
using System.Xml;

namespace BasicDataNode
{
	/// <summary>
	/// Provides the basic structure of a Data Node of the File tree (Folders, Items), supporting also
	///  XML Load/Save.
	///  The structure of a specific XML node always contain
	/// Name, the name of the node, its contents will be its children XML nodes
	/// SubFolders, a collection of DataNodeFolder's
	/// SubItems, a collection of DataNodeItem's
	/// 
	/// The contents of any Item node are supposed to be
	/// Name, the name of the item node
	/// Value, the value of the item node
	/// </summary>
	public class DataNodeFolder
	{
		private const string KFileString = "File";
		private string m_FolderName;
		private DataNodeFolderCollection m_SubFolders;
		private DataNodeItemCollection m_SubItems;

		/// <summary>
		/// default constructor
		/// </summary>
		public DataNodeFolder()
		{
			m_FolderName = "";
			m_SubItems = new DataNodeItemCollection();
			m_SubFolders = new DataNodeFolderCollection();
		}
		/// <summary>
		/// special constructor
		/// </summary>
		/// <param name="FolderName">name of folder</param>
		/// <param name="SubFolders">folder's sub-folders</param>
		/// <param name="SubItems">folder's items</param>
		public DataNodeFolder(String FolderName,DataNodeFolderCollection SubFolders,DataNodeItemCollection SubItems)
		{
			// Keeps the given collections as they are. A null collection makes AddSubFolder,
			// AddSubItem and saving throw later.
			m_FolderName = FolderName;
			m_SubFolders = SubFolders;
			m_SubItems = SubItems;
		}
		/// <summary>
		///		Constructor that receives the name of an XML File that has to Have as its main 
		///            node "File" its contents must be only items and nodes
		/// </summary>
		/// <param name="XMLFileName">XML File with a Data Tree</param>
		public DataNodeFolder(String XMLFileName) //Loads an XML file to create this node
		{
			m_SubItems = new DataNodeItemCollection();
			m_SubFolders = new DataNodeFolderCollection();
			LoadFromXMLFile(XMLFileName);
		}
		/// <summary>
		///		Constructor that receives an XmlNode, which it will become a DataNodeFolder with its name being the XML Node 
		///          name and its content being the subitems
		/// </summary>
		/// <param name="node">Node to use</param>
		public DataNodeFolder(XmlNode node) //Loads an node to create this node
		{
			m_SubItems = new DataNodeItemCollection();
			m_SubFolders = new DataNodeFolderCollection();
			LoadFromXMLNode(node);
		}
		public DataNodeFolderCollection SubFolders
		{
			get
			{
				return (m_SubFolders);
			}
		}
		public DataNodeItemCollection SubItems
		{
			get
			{
				return (m_SubItems);
			}
		}
		public string FolderName 
		{
			get
			{
				return(m_FolderName);
			}
			set
			{
				m_FolderName = value;
			}
		}
		/// <summary>
		///		Adds a Sub-folder (DataNodeFolder) to this node's sub-folder list
		/// </summary>
		/// <param name="SubFolderToAdd">The folder that will be added as a subfolder of this node</param>
		public void AddSubFolder(DataNodeFolder SubFolderToAdd)
		{
			m_SubFolders.AddFolder(SubFolderToAdd);
		}
		/// <summary>
		///		Adds a Sub-Item (DataNodeItem) to this node's sub-item list
		/// </summary>
		/// <param name="SubItemToAdd">The Item that will be added to this node's sub-item list</param>
		public void AddSubItem(DataNodeItem SubItemToAdd)
		{
			m_SubItems.AddItem(SubItemToAdd);
		}
		/// <summary>
		///		Loads this node (and all its sub-hierarchy) from an XML File according to the format mentioned in the 
		/// class description.
		/// 
		/// </summary>
		/// <param name="XMLFileName">The file name</param>
		public void LoadFromXMLFile(string XMLFileName)
		{
			XmlDocument xDoc = new XmlDocument();
			XmlTextReader reader = new XmlTextReader(XMLFileName);
			// With no resolver, external DTDs and entities are not fetched while loading.
			reader.XmlResolver = null;

			try
			{
				xDoc.Load(reader);
				XmlNode firstNode = null;
				// Scans only the document's top-level nodes and keeps the last one named "File",
				// so the root element must be named exactly "File" (case-sensitive).
				foreach(XmlNode node in xDoc.ChildNodes)
					if(node.Name==KFileString)
						firstNode = node;
				
				if(firstNode == null)
					throw new Exception("The name of the main node has to be File");
				
				// The root loads as a folder named "File". SaveToXMLFile unwraps the root folder's
				// children into a new "File" element, so the root's own name is never written.
				LoadFromXMLNode(firstNode);
			}
			finally
			{
				reader.Close();
			}
		}
		/// <summary>
		/// 
		///   Function that loads a DataNodeFolder from a generic XmlNode (it will create a folder node with this node name).
		///   If one its children is a regular node, it will be added to the item list, if not it will be added to the folder list
		/// </summary>
		/// <param name="node">Node to load from</param>
		public void LoadFromXMLNode(XmlNode node)
		{
			// Loading appends to the existing lists without clearing them, so loading twice into
			// the same folder duplicates its contents.
			m_FolderName = node.Name;
			foreach(XmlNode currNode in node.ChildNodes)
			{
				if(IsNodeAnElement(currNode))
				{
					DataNodeItem newItem = new DataNodeItem(currNode);
					m_SubItems.AddItem(newItem);
				}
				else
				{
					// Every non-item child is loaded as a folder, including text, comment and
					// whitespace nodes under a folder that also has other children. Those come
					// back as folders named "#text", "#comment" and the like.
					DataNodeFolder newFolder = new DataNodeFolder(currNode);
					m_SubFolders.AddFolder(newFolder);
				}
			}
		}
		/// <summary>
		/// 
		///Function that saves this node down the tree under XML format based on the structure specified in class
		///description
		/// </summary>
		/// <param name="XMLFileName">name of file to use</param>
		public void SaveToXMLFile(string XMLFileName)
		{
			XmlDocument xDoc = new XmlDocument();
			XmlNode firstNode = SaveToXMLNode(xDoc);
			// now carefully creating a wrapping node called "File" and setting it as documentElement
			// to do that the algorithm will be to transform the first node's children into this node's children
			XmlNode fileNode = xDoc.CreateElement("", KFileString, "");
			// Walks the children backwards, inserting each at the front, so the "File" element
			// ends up with them in their original order. InsertBefore moves each node out of
			// firstNode, so the count shrinks as it goes; a forward index would skip children.
			for(int i = firstNode.ChildNodes.Count - 1;i >= 0 ;i --)
				fileNode.InsertBefore(firstNode.ChildNodes[i], fileNode.FirstChild);
			
			// now that we created a substitute for the first node we read the whole thing again just
			// to make sure that everything is Ok.
			
			xDoc.Load(new XmlNodeReader(fileNode));
			// The file is written as UTF-16 (Encoding.Unicode). The writer is closed in finally so
			// the file lock is released even if Save throws.
			XmlTextWriter writer = new XmlTextWriter(XMLFileName,System.Text.Encoding.Unicode);
			try
			{
				xDoc.Save(writer);
			}
			// close everything to free locks
			finally
			{
				writer.Close();
			}
		}
		/// <summary>
		/// Receives an XMLDocument to create a node on it and will fill it with the information of the node.
		/// </summary>
		/// <param name="XmlDoc">The XmlDocument that will be used to build an XMLNode representing this data node</param>
		/// <returns>the created XNode</returns>
		public XmlNode SaveToXMLNode(XmlDocument XmlDoc)
		{
			// CreateElement throws if m_FolderName is not a valid XML name, including the empty
			// name a default-constructed folder has. So this fails for such a folder, even when it
			// is the root passed to SaveToXMLFile.
			XmlNode xnode = (XmlNode) XmlDoc.CreateElement("", m_FolderName, "");
			// Sub-folders are written before items, whatever their order when read. Reloading
			// keeps them apart by shape, not by position.
			foreach(DataNodeFolder subFolder in m_SubFolders)
				xnode.AppendChild(subFolder.SaveToXMLNode(XmlDoc));
			foreach(DataNodeItem subItem in m_SubItems)
				xnode.AppendChild(subItem.SaveToXmlNode(XmlDoc));
			return(xnode);
		}
		/// <summary>
		/// Function that looks for a DataNodeItem whose name is SubItemName in this node's sub-items. . 
		///If it gets found it will return its value, if not it will return NULL.
		/// </summary>
		/// <param name="SubItemName" type="string">The name of the item you are looking for</param>
		/// <returns>It returns the value of the item whose name is SubItemName or NULL in case it cannot find it </returns>
		public string GetValueOfSubItem(string SubItemName)
		{
			DataNodeItem currItem;
			// Returns the first match only, comparing names with ordinal, case-sensitive equality.
			// Later items with the same name are never reached.
			for(int i = 0;i < SubItems.Count;i ++)
			{
				currItem = SubItems[i];
				if(currItem.Name == SubItemName)
					return (currItem.Value);
			}
			return(null);
		}
		/// <summary>
		/// Returns the first sub-folder with this name, or null when there is none.
		/// GetSubFoldersByName returns all of them.
		/// </summary>
		public DataNodeFolder GetSubFolderByName(string SubFolderName)
		{
			foreach(DataNodeFolder currFolder in SubFolders)
				if(currFolder.FolderName == SubFolderName)
					return (currFolder);
			
			return(null);
		}
		public DataNodeFolderCollection GetSubFoldersByName(string SubFolderName)
		{
			// Always returns a collection, empty when nothing matches, never null. The folders in
			// it are shared with this node, not copied.
			DataNodeFolderCollection foundFolders = new DataNodeFolderCollection();
			foreach(DataNodeFolder currFolder in SubFolders)
				if(currFolder.FolderName == SubFolderName)
					foundFolders.AddFolder(currFolder);

			return (foundFolders);
		}
		private bool IsNodeAnElement(XmlNode node)
		{
			// A child counts as an item when its sole child is a text node, or when it is written
			// open and closed with nothing between, as <a></a>, which is how an item with an empty
			// value is saved. An empty element written as <a/> becomes an empty folder, and a
			// comment or CDATA child makes it a folder too.
			return(((node.ChildNodes.Count == 1)  && (node.FirstChild.NodeType == XmlNodeType.Text)) || ((node.ChildNodes.Count == 0) && (node is XmlElement) && !((XmlElement)node).IsEmpty));
		}
	}
	/// <summary>
	/// Simple collection of DataNodeItems
	/// </summary>
	public class DataNodeItemCollection : System.Collections.IEnumerable
	{
		private System.Collections.ArrayList m_ItemList;
		public DataNodeItemCollection()
		{
			m_ItemList = new System.Collections.ArrayList();
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			// returns m_ItemList enumerator which is of type IEnumerator
			return (m_ItemList.GetEnumerator());
		}
		public DataNodeItem this[int index] 
		{
			get
			{
				return((DataNodeItem) m_ItemList[index]);
			}
		}
		/// <summary>
		/// Accepts duplicates and null, with no checking. A null entry makes saving throw.
		/// </summary>
		public void AddItem(DataNodeItem ItemToAdd)
		{
			m_ItemList.Add(ItemToAdd);
		}
		public int Count
		{
			get
			{
				return (m_ItemList.Count);
			}
		}
	}
	/// <summary>
	/// Simple collection of DataNodeFolder.
	/// </summary>
	public class DataNodeFolderCollection : System.Collections.IEnumerable
	{
		private System.Collections.ArrayList m_FolderList;
		public DataNodeFolderCollection()
		{
			m_FolderList = new System.Collections.ArrayList();
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			// returns m_FolderList enumerator which is of type IEnumerator
			return (m_FolderList.GetEnumerator());
		}
		public DataNodeFolder this[int index] 
		{
			get
			{
				return((DataNodeFolder) m_FolderList[index]);
			}
		}
		public void AddFolder(DataNodeFolder FolderToAdd)
		{
			m_FolderList.Add(FolderToAdd);
		}
		public int Count
		{
			get
			{
				return (m_FolderList.Count);
			}
		}
	}
	public class DataNodeItem
	{
		private string m_Name;
		private string m_Value;

		public DataNodeItem(string AName,string AValue)
		{
			m_Name = AName;
			m_Value = AValue;
		}
		public DataNodeItem(XmlNode node)
		{
			LoadFromXmlNode(node);
		}
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
		public string Value
		{
			get 
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}
		public void LoadFromXmlNode(XmlNode node)
		{
			// An item has one text child, or none for an empty value written by SaveToXmlNode.
			if(node.ChildNodes.Count > 1 || (node.ChildNodes.Count == 1 && node.FirstChild.NodeType != XmlNodeType.Text))
				throw new Exception("An Item Node must have only 1 child and it must be an XML Text Node");
			m_Name = node.Name;
			// InnerText is the value with entities already decoded, or "" with no text child.
			m_Value = node.InnerText;
		}
		public XmlNode SaveToXmlNode(XmlDocument XmlDoc)
		{
			XmlNode xnode             = (XmlNode) XmlDoc.CreateElement("", m_Name, "");
			XmlText xnodeText       = (XmlText) XmlDoc.CreateTextNode(m_Value);
			xnode.AppendChild(xnodeText);
			return(xnode);
		}
	}
}
