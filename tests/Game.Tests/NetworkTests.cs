using System.Collections.Generic;
using System.Net.Http;
using System.Xml;
using UnityEngine;
using Veltafen.Network;
using Xunit;

public class NetworkTests
{
    /// <summary>A player the server knows, made as the game makes one: a read of user -1.</summary>
    private static long NewServerUser()
    {
        using (var http = new HttpClient())
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "action", "read_user" }, { "id", "-1" } });
            var doc = new XmlDocument();
            doc.LoadXml(http.PostAsync(CrSettings.ServerUrl + "main.php", form).Result.Content.ReadAsStringAsync().Result);
            return long.Parse(doc.SelectSingleNode("base_info/user").Attributes["id"].Value);
        }
    }

    [Fact]
    public void GiftSentThroughTheNetworkManagerReachesTheOtherPlayer()
    {
        var server = new GameServer();
        server.Start(CrSettings.ServerUrl);
        try
        {
            NewProcess.StartGame();
            NetworkManager network = Engine.CreateSceneView("NetworkManager", ".: ExistUserHandler NetworkManager").GetComponent<NetworkManager>();
            network.Load();
            Engine.Run(1f);
            Assert.True(network.PlayerInitialized());
            long sender = network.GetUserManager().GetPlayerId();
            long receiver = NewServerUser();

            network.SendGift(sender, receiver, "CE0003", 2);
            Engine.Run(1f);
            List<GiftData> received = null;
            Engine.CreateSceneView("Gifts", ".: GiftsReceivedHandler").GetComponent<GiftsReceivedHandler>().RegisterAction(g => received = g, e => { });
            network.GetGifts(receiver);
            Engine.Run(1f);

            GiftData gift = Assert.Single(received);
            Assert.Equal(sender, gift.GetSenderId());
            Assert.Equal(2, gift.GetCount());
            Assert.Equal("CE0003", gift.GetItem().GetId());
        }
        finally
        {
            server.Stop();
        }
    }
}
