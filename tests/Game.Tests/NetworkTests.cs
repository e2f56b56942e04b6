/*
 * Plays the game in network mode against a running game server, driving whole starts through
 * HostProcess and checking the printed screens and log lines. The first and third tests run inside
 * NewProcess.WithServer. The second starts and stops a GameServer itself so it can cut the server
 * off in the middle of play. Starts that use the same save folder play the same player, while
 * different folders are different players.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void WallFriendsWishesAndGiftsReachTheOtherPlayer()
    {
        NewProcess.WithServer(() =>
        {
            // Each switch is an old-and-new text pair replaced in settings.xml, turning on network
            // and cheats for every start of this host.
            var host = new HostProcess("network=\"false\"", "network=\"true\"", "cheats=\"false\"", "cheats=\"true\"");
            // Player a names itself Holmes2 on its wall, writes two notes, deletes the entry at
            // index 1 and then adds a collection element; only the second note may remain.
            string a = host.PlayFirstStart("a", "tap getRewardButton", "wait 1", "tap HudWall", "wait 3", "tap nameTextField", "type Holmes2", "tap okButton", "wait 1",
                "tap writeMessageButton", "wait 1", "tap inputField", "type First note", "tap sendButton", "wait 2",
                "tap writeMessageButton", "wait 1", "tap inputField", "type Second note", "tap sendButton", "wait 2",
                "tap NetworkPanel(Clone)/wall/messages/WallEntry(Clone)[1]/deleteButton", "wait 2", "screen", "tap closeButton", "wait 1",
                "tap HudCollections", "wait 2", "tap CollectionPanel(Clone)/collectionList/CollectionAreaContainer(Clone)[1]/area0/element1/addButton", "wait 2");
            Assert.Contains("message \"Second note\"", a);
            Assert.DoesNotContain("message \"First note\"", a);

            // Player b, in its own save folder, first types code 99, which must fail, then code 1,
            // which must make user 1 its friend, and then views that friend's wall.
            string b = host.PlayFirstStart("b", "tap getRewardButton", "wait 1", "tap HudWall", "wait 3", "tap nameTextField", "type Watson", "tap okButton", "wait 1",
                "tap playersTab", "wait 2", "tap inputCodeButton", "wait 1", "tap textField", "type 99", "tap positiveButton", "wait 3",
                "tap inputCodeButton", "wait 1", "tap textField", "type 1", "tap positiveButton", "wait 3",
                "tap friendsTab", "wait 2", "tap viewWallButton", "wait 3", "screen", "tap FriendWallPanel(Clone)/closeButton", "wait 1", "tap closePanelButton", "wait 1",
                "tap Room9", "wait 1", "tap openedRoomButton", "wait 3", "tap Quick victory", "wait 3", "tap closeSmallButton", "wait 3");
            Assert.Contains("error code: 1", b);
            Assert.Contains("you added user: 1 to friends", b);
            // Only the output after the friend wall panel's header is searched, so the name and
            // the note must come from that wall and not from b's own.
            string friendWall = b.Substring(b.IndexOf("FriendWallPanel(Clone)\n"));
            Assert.Contains("playerName \"Holmes2\"", friendWall);
            Assert.Contains("message \"Second note\"", friendWall);
            Assert.Contains("icon picture CE0002", friendWall);

            // The search gave B elements (its rank rewards keep taps waiting, so B looks in a new start); B gifts the first it has to A.
            Match owned = Regex.Match(host.PlayIn("b", "tap HudCollections", "wait 2", "screen"), "nameText \"(?<name>[^\"]+)\"\\s+countText \"[1-9]\\d*\"\\s+addButton.*\\s+giftButton \\[button\\]  \\((?<path>.*)\\)$", RegexOptions.Multiline);
            // The pattern finds a collection row with a positive count and its gift button,
            // capturing the element name and the button's tap path. Failing here means b owned no
            // element to gift.
            Assert.True(owned.Success);
            // Taps the captured path, then the first friend row of the gift panel.
            string gifted = host.PlayIn("b", "tap HudCollections", "wait 2", "tap " + owned.Groups["path"].Value, "wait 2",
                "tap GiftFriendsPanel(Clone)/list/GiftFriendsRow(Clone)/friend1", "wait 1", "tap useButton", "wait 3");
            Assert.Contains("gift sended successfull", gifted);
            string taken = host.PlayIn("a", "tap HudGifts", "wait 3", "tap GiftsPanel(Clone)/list/GiftRow(Clone)/gift1/takeButton", "wait 1", "tap useButton", "wait 3",
                "tap closeButton", "wait 2", "tap HudCollections", "wait 2", "screen");
            Assert.Matches("nameText \"" + owned.Groups["name"].Value + "\"\\s+countText \"1\"", taken);
            Assert.DoesNotContain("Exception", a + b + gifted + taken);
        });
    }

    [Fact]
    public void AllGiftsAreTakenForTheirSilverAndATakeTheServerMissesKeepsThem()
    {
        // This test owns its server so it can stop it between commands; the finally block stops it
        // even when an assertion fails.
        var server = new GameServer();
        server.Start(CrSettings.ServerUrl);
        try
        {
            var host = new HostProcess("network=\"false\"", "network=\"true\"");
            // The user id is read from the first start's output; SendGifts addresses the gifts to
            // it.
            string id = Regex.Match(host.PlayFirstStart("a", "tap getRewardButton", "wait 1"), "User id : (\\d+)").Groups[1].Value;
            SendGifts(id, "CE0002", "CE0003");
            string taken = host.PlayIn("a", "tap HudGifts", "wait 3", "screen",
                "tap takeAllButton", "wait 1", "tap useButton", "wait 3", "screen", "tap closeButton", "wait 1", "tap HudCollections", "wait 2", "screen");
            Assert.Contains("giftCountText \"2\"", taken);
            Assert.Contains("giftCountText \"0\"", taken);
            Assert.Contains("playerSilver \"1850\"", taken);
            Assert.Matches("nameText \"Medal\"\\s+countText \"1\"", taken);
            Assert.Matches("nameText \"Stamp\"\\s+countText \"1\"", taken);

            // Two more gifts; the server stops before they are taken, so the panel keeps them and takes no silver.
            SendGifts(id, "CE0004", "CE0005");
            // Output is read until the gift panel shows two gifts; then the server is stopped and
            // the take-all commands are typed, so the take reaches no server.
            string failed = host.PlayIn("a", new[] { "tap HudGifts", "wait 3", "screen" }, "giftCountText \"2\"", server.Stop,
                "tap takeAllButton", "wait 1", "tap useButton", "wait 3", "screen");
            // The last "level:" marks the final screen, which is printed after the failed take.
            string afterTake = failed.Substring(failed.LastIndexOf("level:"));
            Assert.Contains("take all fail", failed);
            Assert.Contains("giftCountText \"2\"", afterTake);
            // All printed silver values must be the same, which shows that the failed take added
            // no silver.
            Assert.Single(Regex.Matches(failed, "playerSilver \"(\\d+)\"").Select(m => m.Value).Distinct());
            Assert.DoesNotContain("Exception", taken + failed);
        }
        finally
        {
            server.Stop();
        }
    }

    /// <summary>Gifts from another player (id 0) to the player, as the game sends them.</summary>
    private static void SendGifts(string receiver, params string[] items)
    {
        // Each item is posted separately with count 1. Result blocks until the answer arrives, and
        // EnsureSuccessStatusCode throws on a non-success status, failing the test before play
        // starts.
        foreach (string item in items)
            new System.Net.Http.HttpClient().PostAsync(CrSettings.ServerUrl + "main.php", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
                { { "action", "send_gift" }, { "sender", "0" }, { "receiver", receiver }, { "game_id", item }, { "count", "1" } })).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void NetworkModeShowsTheServersNewsAndItsBankAnswersUnpaid()
    {
        NewProcess.WithServer(() =>
        {
            string played = new HostProcess("network=\"false\"", "network=\"true\"").PlayFirstStart("a", "tap getRewardButton", "wait 1",
                "tap helpButton", "wait 2", "screen", "tap closeButton", "wait 1", "tap addGold", "wait 2", "tap Bank(Clone)/gold1/buyButton", "wait 2", "screen");

            Assert.Contains("content \"The professor found a new page of the story.\"", played);
            string bank = played.Substring(played.LastIndexOf("level:"));
            Assert.Contains("(Bank(Clone)/silver5/buyButton)", bank);
            Assert.Contains("offerNameText \"Offer BPACK03\"", bank);
            // Without Singleline, each dot stays within one line. The unpaid purchase must
            // therefore be logged on the line between creating and destroying the wait plank.
            Assert.Matches("CreateWaitPlank\n.*purchase not paid: bp001.*\n.*DestroyWaitPlank", played);
            // A single distinct gold value shows that the unpaid purchase changed no gold.
            Assert.Single(Regex.Matches(played, "playerGold \"(\\d+)\"").Select(m => m.Value).Distinct());
            Assert.DoesNotContain("BankWaitPlank", bank);
            Assert.DoesNotContain("Exception", played);
        });
    }
}
