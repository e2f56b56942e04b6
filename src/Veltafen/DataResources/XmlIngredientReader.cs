/*
 * Builds IngredientData from each ingredient child. It reads the attributes through helper
 * extensions and turns the comma-separated list of drop rooms into integers.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.DataResources {
	public class XmlIngredientReader : IXmlReader<IngredientData> {
		
		private IngredientData ParseIngredientNode(XmlNode node) {
			string id = node.GetStringAttribute("id");
			string name = node.GetStringAttribute("name");
			string description = node.GetStringAttribute("description");
			int silver = node.GetIntAttribute("silver");
			int gold = node.GetIntAttribute("gold");
			string icon_path = node.GetStringAttribute("icon_path");
			string texture = node.GetStringAttribute("texture");
			// drop_prob is read as an integer, unlike the float prob read for other store data.
			int dropProb = node.GetIntAttribute("drop_prob");
			
			List<int> dropRooms = new List<int>();
			string rooms = node.GetStringAttribute("drop_rooms");
			// Empty entries are dropped, so "3,,7," gives rooms 3 and 7, and an empty string gives
			// no rooms; a non-numeric entry makes int.Parse throw.
			string[] roomIds = rooms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			foreach(string roomId in roomIds) {
				dropRooms.Add(int.Parse(roomId));
			}
			
			
			return new IngredientData(id, name, description, silver, gold, icon_path, texture, dropProb, dropRooms);
		}
		
		public List<IngredientData> Read(XmlNode parent) {
			List<IngredientData> ingr = new List<IngredientData>();
			
			foreach(XmlNode node in parent.ChildNodes) {
				if(node.Name == "ingredient") {
					ingr.Add(ParseIngredientNode(node));
				}
			}
			
			return ingr;
		}
	}
}
