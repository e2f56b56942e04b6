/*
 * Tests two XML readers on inline documents. The bank product reader must yield one product from a
 * root that also holds a comment, with id, money type, pack type and total read. The tool reader
 * must use the gold price when it is nonzero, else the silver one.
 */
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
        // The comment node sits before the product, so Assert.Single shows that a non-element node
        // yields no product.
        var products = new XmlBankProductDataReader().Read(Root(
            "<bank_products><!-- a comment --><product id='bp001' store_id='s1' money_type='gold' base_count='10' addition='5' " +
            "real_price='2' pack_type='large' best_choice='true' most_popular='false' is_stock='1' stock_factor='2'/></bank_products>"));

        IBankProductData p = Assert.Single(products);
        Assert.Equal("bp001", p.GetId());
        Assert.Equal(MoneyType.gold, p.GetMoneyType());
        Assert.Equal(MoneyPackType.large, p.GetPackType());
        // The total is base_count plus addition: 10 + 5 = 15.
        Assert.Equal(15, p.GetTotalCount());
    }

    [Fact]
    public void StoreItemCostsGoldWhenItHasAGoldPriceElseSilver()
    {
        var tools = new XmlToolReader().Read(Root("<tools>" +
            "<tool id='T001' name='T001_name' effect='T001_effect' description='d' silver='100' gold='0' icon_path='i' texture='t'/>" +
            "<tool id='T002' name='T002_name' effect='T002_effect' description='d' silver='100' gold='3' icon_path='i' texture='t'/></tools>"));

        Assert.Equal(MoneyType.silver, tools[0].GetMoneyType());
        Assert.Equal(100, tools[0].GetPrice());
        // T002 has both prices, and its gold price of 3 wins over silver 100.
        Assert.Equal(MoneyType.gold, tools[1].GetMoneyType());
        Assert.Equal(3, tools[1].GetPrice());
    }
}
