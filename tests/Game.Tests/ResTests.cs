using Veltafen.DataResources;
using Xunit;

public class ResTests
{
    [Fact]
    public void ShippedDataLoadsIntoTheManagers()
    {
        Res.LoadResources();

        Assert.Equal(LocationType.root, Res.GetLocationManager().GetLocationType(15));
        Assert.Equal(LocationType.search, Res.GetLocationManager().GetLocation(9).GetLocationType());
        Assert.Equal("Magnifier", Res.GetStoreResourceManager().GetToolManager().GetTool("T001").GetName());
        Assert.Equal(5, Res.GetCollectionDataManager().GetCollectionData("C00001").GetCollectionElementDatas().Count);
        Assert.Equal("W001", Res.GetNpcResourceManager().GetEnemy("E0002").GetWeaponId());
        Assert.NotNull(Res.GetQuestManager().GetQuest("MQ0008"));
        Assert.NotNull(Res.GetOfferPacksManager().GetBankOffer("BPACK02"));
    }
}
