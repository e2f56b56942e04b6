using System.Xml;
using UnityEngine;
using Veltafen.DataResources;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void ShippedSettingsAndTextsLoad()
    {
        Settings.Load();

        Assert.True(Settings.IsLoaded());
        Assert.True(Settings.GetUpdatePlayersInterval() > 0);
        Assert.True(CrSettings.EnableLocalBank);
        Assert.False(CrSettings.EnableCheets);
        Assert.Equal("Close", Localization.GetText("btn_close"));
        Assert.Equal("no_such_key", Localization.GetText("no_such_key"));
    }

    [Fact]
    public void StoreItemCostsGoldWhenItHasAGoldPriceElseSilver()
    {
        var doc = new XmlDocument();
        doc.LoadXml("<tools>" +
            "<tool id='T001' name='T001_name' effect='T001_effect' description='d' silver='100' gold='0' icon_path='i' texture='t'/>" +
            "<tool id='T002' name='T002_name' effect='T002_effect' description='d' silver='100' gold='3' icon_path='i' texture='t'/></tools>");

        var tools = new XmlToolReader().Read(doc.DocumentElement);

        Assert.Equal(MoneyType.silver, tools[0].GetMoneyType());
        Assert.Equal(100, tools[0].GetPrice());
        Assert.Equal(MoneyType.gold, tools[1].GetMoneyType());
        Assert.Equal(3, tools[1].GetPrice());
        Assert.Equal("Magnifier", tools[0].GetName());
    }
}
