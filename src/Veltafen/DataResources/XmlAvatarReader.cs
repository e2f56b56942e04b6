/*
 * Builds AvaData objects from the avatar children of a node, reading id, path and gift_texture,
 * and skips every other child. A missing attribute makes the indexer return null, and reading its
 * Value then throws. A non-numeric id makes int.Parse throw, which ends the whole read.
 */
using System.Collections.Generic;
using System.Xml;
namespace Veltafen.DataResources
{
	public class XmlAvatarReader:IXmlReader<AvaData>
	{
		public XmlAvatarReader ()
		{
		}
		
		public List<AvaData> Read(XmlNode parent) {
			List<AvaData> ress = new List<AvaData> ();
			foreach (XmlNode avaNode in parent.ChildNodes) {
				if (avaNode.Name == "avatar") {
					int id = int.Parse (avaNode.Attributes ["id"].Value);
					string path = avaNode.Attributes ["path"].Value;
					string giftPath= avaNode.Attributes["gift_texture"].Value;
					
					ress.Add (new AvaData(id,path,giftPath));
					
				}
			}
			return ress;
		}
	}
}
