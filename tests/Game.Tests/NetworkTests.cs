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
        NewProcess.WithServer(() =>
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
        });
    }

    [Fact]
    public void WallMessagesAndFriendsReachTheOtherPlayer()
    {
        NewProcess.WithServer(() =>
        {
            var host = new HostProcess("network=\"false\"", "network=\"true\"");
            string a = host.PlayFirstStart("a", "tap getRewardButton", "wait 1", "tap HudWall", "wait 3", "type Holmes2", "tap okButton", "wait 1",
                "tap writeMessageButton", "wait 1", "tap inputField", "type First note", "tap sendButton", "wait 2",
                "tap writeMessageButton", "wait 1", "tap inputField", "type Second note", "tap sendButton", "wait 2",
                "tap NetworkPanel(Clone)/wall/messages/WallEntry(Clone)[1]/deleteButton", "wait 2", "screen");
            Assert.Contains("message \"Second note\"", a);
            Assert.DoesNotContain("message \"First note\"", a);

            string b = host.PlayFirstStart("b", "tap getRewardButton", "wait 1", "tap HudWall", "wait 3", "type Watson", "tap okButton", "wait 1",
                "tap playersTab", "wait 2", "tap inputCodeButton", "wait 1", "tap textField", "type 99", "tap positiveButton", "wait 3",
                "tap inputCodeButton", "wait 1", "tap textField", "type 1", "tap positiveButton", "wait 3",
                "tap friendsTab", "wait 2", "tap viewWallButton", "wait 3", "screen");

            Assert.Contains("error code: 1", b);
            Assert.Contains("you added user: 1 to friends", b);
            Assert.Contains("message \"Second note\"", b.Substring(b.LastIndexOf("FriendWallPanel(Clone)")));
            Assert.DoesNotContain("Exception", a + b);
        });
    }
}
