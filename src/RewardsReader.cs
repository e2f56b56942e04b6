/*
 * Turns a rewards XML element into Reward objects, one for each child named reward, in document
 * order. The type attribute picks the class: exp, silver and gold read only count, while the item
 * types also read id.
 */
using System.Xml;
using System.Collections.Generic;

public class RewardsReader {
	public List<Reward> Read(XmlNode rewards) {
		List<Reward> reward = new List<Reward>();

		foreach(XmlNode node in rewards.ChildNodes) {
			// Children with any other name, including comment and whitespace nodes, are skipped.
			if(node.Name == "reward") {
				// If a type, id or count attribute is missing, the indexer returns null, so .Value
				// throws NullReferenceException and the whole read fails.
				string type = node.Attributes["type"].Value;
				
				// A type that matches no case is dropped without error; for example, type="gem"
				// adds nothing.
				switch(type) {
					case "exp":
						// int.Parse throws FormatException when the count is not numeric.
						int expCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new ExpReward(expCount));
					break;
					case "silver":
						int silverCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new SilverReward(silverCount));
					break;
					case "gold":
						int goldCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new GoldReward(goldCount));
					break;
					case "collection_element":
						string ceId = node.Attributes["id"].Value;
						int ceCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new CollectionElementReward(ceId, ceCount));
					break;
				    case "bonus":
						string bnId = node.Attributes["id"].Value;
						int bnCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new BonusReward(bnId, bnCount));
					break;
					case "food":
						string foId = node.Attributes["id"].Value;
						int foCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new FoodReward(foId, foCount));
					break;
				    case "weapon":
						string wId = node.Attributes["id"].Value;
						int wCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new WeaponReward(wId, wCount));
					break;
					case "charge":
						string cId = node.Attributes["id"].Value;
						int cCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new ChargeReward(cId, cCount));
					break;
				    case "tool":
						string tId = node.Attributes["id"].Value;
						int tCount = int.Parse(node.Attributes["count"].Value);
					    reward.Add(new ToolReward(tId, tCount));
					break;
				}
			}
		}
		
		return reward;
	}
}
