/*
 * Reader contract that builds a list of T from an XML parent node.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public interface IXmlReader<T>
	{
		List<T> Read(XmlNode parent);
	}
}
