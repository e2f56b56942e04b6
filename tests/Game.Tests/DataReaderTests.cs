using System.Xml;
using Veltafen.DataResources;
using Xunit;

public class DataReaderTests
{
    private static XmlNode Root(string xml)
    {
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc.DocumentElement;
    }

    [Fact]
    public void BankProductReaderReadsEachProductAndSkipsOtherNodes()
    {
        var products = new XmlBankProductDataReader().Read(Root(
            "<bank_products><!-- a comment --><product id='bp001' store_id='s1' money_type='gold' base_count='10' addition='5' " +
            "real_price='2' pack_type='large' best_choice='true' most_popular='false' is_stock='1' stock_factor='2'/></bank_products>"));

        IBankProductData p = Assert.Single(products);
        Assert.Equal("bp001", p.GetId());
        Assert.Equal(MoneyType.gold, p.GetMoneyType());
        Assert.Equal(MoneyPackType.large, p.GetPackType());
        Assert.Equal(15, p.GetTotalCount());
    }
}
