using System;
using System.Xml;
using UnityEngine;
using System.IO;


namespace Utils.Data
{
    /// <summary>
    /// Holds one XML document at a time. Open replaces whatever was loaded before, and every lookup
    /// by name searches from root.
    /// </summary>
    public class XMLManager : Singleton<XMLManager> {

		public bool IsOpen { get; private set; }
		public XmlNode root { get { return _root; } }


		private XmlNode _root;
		private XmlDocument xml = new XmlDocument();
		private string xml_path;
		private XmlNode node_cache;

		/// <summary>
		/// Abrir o documento XML. 
		/// </summary>
		/// <param name="path_xml">Endereço do arquivo</param>
		/// <returns>true - se tudo der certo</returns>
		public bool Open (string path_xml){
			try
			{
				/*
					ps: Aparentemente o Load() não funciona no Android, abaixo uma forma alternativa de solução
                */
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				// Reads the text first and parses it with LoadXml instead of Load, as the note
				// above says. XmlResolver is cleared so external references are not fetched. A new
				// document is parsed so that a failure leaves the open one whole.
				doc.LoadXml(File.ReadAllText(path_xml));
				xml = doc;
				// LastChild is taken as root so that a leading declaration or comment is skipped.
				// This relies on nothing following the root element.
				_root = xml.LastChild;
				// The cache is cleared because a cached node belongs to the previous document.
				node_cache = null;
				xml_path = path_xml;
				IsOpen = true;
			}
			catch(Exception e){
				// A missing file or malformed XML is logged and reported as false. A failed call
				// leaves the previous root, path and IsOpen in place.
				Debug.Log (e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fechar o Documento
		/// </summary>
		public void Close(){
			if (!IsOpen) return;
			_root = null;
			IsOpen = false;
		}


//------------------------------------------------------------------------------------



		/// <summary>
		/// Pegar um lista de nós
		/// </summary>
		/// <param name="node_name">Nome do nó principal</param>
		/// <returns>Lista de nós</returns>
		public XmlNodeList GetNodeList(string node_name){
			// The name must exist in the document. Otherwise node_cache becomes null and this
			// throws.
			RecoveryNodeFromCache(node_name);
			return node_cache.ChildNodes;
		}


		/// <summary>
		/// Pegar o valor de um nó
		/// </summary>
		/// <param name="node_name">Nome do nó</param>
		/// <returns>valor do nó</returns>
		public string GetValue(string node_name){
			RecoveryNodeFromCache (node_name);
			return node_cache.InnerText;
		}


		/// <summary>
		/// Pegar o valor de um nó
		/// </summary>
		/// <param name="_node">Nó</param>
		/// <returns></returns>
		public string GetValue(XmlNode _node){
			return _node.InnerText;
		}
			

		/// <summary>
		/// Obter um atributo de um nó em específico
		/// </summary>
		/// <param name="node_name">Nome do nó</param>
		/// <param name="attr">Nome do atributo</param>
		/// <returns></returns>
		public string GetAttribute(string node_name, string attr){
			RecoveryNodeFromCache(node_name);
			// GetNamedItem returns null for an absent attribute, so the attribute must already
			// exist.
			return node_cache.Attributes.GetNamedItem (attr).Value;
		}


		/// <summary>
		/// Obter um attributo de um nó em questão
		/// </summary>
		/// <param name="attr">Nome do atributo</param>
		/// <param name="_node">Nó em questão</param>
		/// <returns></returns>
		public string GetAttribute(string attr, XmlNode _node){
			return _node.Attributes.GetNamedItem(attr).Value;
		}

		/// <summary>
		/// Definir o valor de um nó
		/// </summary>
		/// <param name="node_name">Nome do nó</param>
		/// <param name="value">Valor</param>
		/// <param name="auto_commit">Gravar alterações?</param>
		public void SetValue(string node_name, string value, bool auto_commit){
			RecoveryNodeFromCache (node_name);
			node_cache.InnerText = value;
			if(auto_commit) Commit();
		}

		/// <summary>
		/// Definir o valor do nó
		/// </summary>
		/// <param name="_value">Valor</param>
		/// <param name="_node">nó</param>
		/// <param name="auto_commit">Gravar alterações?</param>
		public void SetValue(string _value, XmlNode _node, bool auto_commit = true){
			_node.InnerText = _value;
			if(auto_commit) Commit();
		}

		/// <summary>
		/// Definir os atributos de um nó em específico
		/// </summary>
		/// <param name="node_name">Nome do nó</param>
		/// <param name="attr">Atributos ex: Atributo1, Valor, Atributo2, Valor2 ...</param>
		/// <param name="auto_commit">Gravar alterações?</param>
		public void SetAttributes(string node_name, string[] attr, bool auto_commit){
            RecoveryNodeFromCache (node_name);
			// attr holds name/value pairs, e.g. {"id","3","type","a"}. An odd length throws on the
			// last name. Attributes are only updated here, never created.
			for (int i = 0; i < attr.Length; i += 2) {
				node_cache.Attributes.GetNamedItem (attr [i]).Value = attr [i + 1];
			}
			if(auto_commit)
				Commit();
		}


		/// <summary>
		/// Definir os atributos de um determinado nó
		/// </summary>
		/// <param name="attr">Atributos ex: Atributo1, Valor, Atributo2, Valor 2 ...</param>
		/// <param name="_node">Nó</param>
		/// <param name="auto_commit">Gravar alterações?</param>
		public void SetAttributes(string[] attr, XmlNode _node,  bool auto_commit = true){
			for (int i = 0; i < attr.Length; i += 2) {
				_node.Attributes.GetNamedItem (attr [i]).Value = attr [i + 1];
			}
			if(auto_commit) 
				Commit();
		}


//------------------------------------------------------------------------------------

		/// <summary>
		/// Gravar o arquivo XML em disco
		/// </summary>
		public void Commit(){
			// Writes to the path given to Open. Changes made with auto_commit false stay in memory
			// until this runs.
			xml.Save (xml_path);
		}

		/// <summary>
		/// Pegar um nó de uma lista
		/// </summary>
		/// <param name="list">Lista de nós</param>
		/// <param name="node_name">Nome do nó</param>
		/// <returns></returns>
		public XmlNode GetNode (XmlNodeList list, string node_name){
			// Depth-first in document order: a node's own name is checked before its children, and
			// the first match wins. Returns null when nothing matches.
			XmlNode node = null;
			foreach(XmlNode _node in list) {
				if (_node.Name.Equals(node_name)){
					node = _node;
					break;
				}else if(_node.HasChildNodes){
					node = GetNode(_node.ChildNodes, node_name);
					if(node != null)
						break;
				}
			}
			return node;
		}
		/// <summary>
		/// Pegar um determinado nó
		/// </summary>
		/// <returns></returns>
		/// <param name="node_name">Nome do Nó</param>
		/// <param name="_node">Nó de inicio (pode ser nulo)</param>
		public XmlNode GetChildNode(string node_name, XmlNode _node = null){
			// Only direct children are checked, unlike GetNode, which descends the whole tree.
			XmlNode _n = (_node!=null) ? _node : _root;
			if (_n.HasChildNodes) {
				foreach (XmlNode n in _n.ChildNodes) {
					if (n.Name == node_name)
						return n;
				}
			}
			return null;
		}

		/// <summary>
		/// Recuperar caso necessario o nô armazenado em cache
		/// </summary>
		/// <param name="node_name">Nome do nô</param>
		private void RecoveryNodeFromCache(string node_name){
			// The tree is searched again only when the name changes, so repeated calls for one
			// node are cheap. A later node with the same name is never reached by name.
			if (node_cache == null || node_cache.Name != node_name) {
				node_cache = GetNode (root.ChildNodes, node_name);
			}
		}
	}
}
