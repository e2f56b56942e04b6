/*
 * Binds an item id to a count. Each subclass pairs a lookup in one store list (GetData) with an
 * add to the matching inventory list (Give), for tools, food or bonuses.
 */
namespace Veltafen.DataResources
{
	/// <summary>
	/// A count of one store item inside an offer; Give puts it into the player's inventory.
	/// </summary>
	public abstract class OfferElement
	{
		protected string id;
		protected int count;

		protected OfferElement(string id, int count)
		{
			this.id = id;
			this.count = count;
		}

		public int GetCount()
		{
			return count;
		}

		public abstract IStoreElementData GetData();
		public abstract void Give();
	}

	public class ToolOfferElement : OfferElement
	{
		public ToolOfferElement(string id, int count) : base(id, count) { }

		public override IStoreElementData GetData()
		{
			// Looks the id up among the tools; it must match the kind Give adds to, or the offer
			// would show one item and grant another.
			return Res.GetStoreResourceManager().GetToolManager().GetTool(id);
		}

		public override void Give()
		{
			// Passes id and count on every call, and nothing here marks the element as given, so a
			// second call grants it again.
			Game.GetInventoryManager().GetToolManager().AddItem(id, count);
		}
	}

	public class FoodOfferElement : OfferElement
	{
		public FoodOfferElement(string id, int count) : base(id, count) { }

		public override IStoreElementData GetData()
		{
			return Res.GetStoreResourceManager().GetFoodManager().GetFood(id);
		}

		public override void Give()
		{
			Game.GetInventoryManager().GetFoodManager().AddItem(id, count);
		}
	}

	public class BonusOfferElement : OfferElement
	{
		public BonusOfferElement(string id, int count) : base(id, count) { }

		public override IStoreElementData GetData()
		{
			return Res.GetStoreResourceManager().GetBonusManager().GetBonus(id);
		}

		public override void Give()
		{
			Game.GetInventoryManager().GetBonusManager().AddItem(id, count);
		}
	}
}
