// Stand-in of the game's server (not the server): a small HTTP program on this machine that answers the
// requests the game makes (main.php and its actions, top.php, read_records.php, write_record.php,
// server_gift.php, stock_date.php, stock_date_start.php) in the formats the game's parsers read. Users,
// friends, wall messages, requests, gifts, wishlists and records are kept in memory while it runs, so each
// answer follows from the requests before it. The news, the server gifts, the discount's dates and the rooms'
// starting records come from server_content.xml beside the program, which its operator edits; it is read
// again for each such request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    public const string DEFAULT_URL = "http://127.0.0.1:8093/";
    private const string GAME_VERSION = "113";
    private const int RANDOM_USERS = 10;

    private class User { public long Id; public string Name; public int Level = 1; public int Avatar = 1; public string Wishlist = ""; }
    private class WallMessage { public long Id; public long Wall; public long Sender; public string Text; }
    private class Request { public long Id; public long Wall; public long Sender; public string GameId; public long MessageId; public string Text; public DateTime Date; public int Status; }
    private class Gift { public long Id; public long Sender; public long Receiver; public int Count; public DateTime Date; public string Item; }
    private class Record { public long User; public int Location; public int Count; }

    private readonly Dictionary<long, User> users = new Dictionary<long, User>();
    private readonly HashSet<Tuple<long, long>> friends = new HashSet<Tuple<long, long>>();
    private readonly List<WallMessage> messages = new List<WallMessage>();
    private readonly List<Request> requests = new List<Request>();
    private readonly List<Gift> gifts = new List<Gift>();
    private readonly List<Record> records = new List<Record>();
    private long nextId = 1;

    private HttpListener listener;

    public static void Main(string[] args)
    {
        var server = new GameServer();
        server.Start(args.Length > 0 ? args[0] : DEFAULT_URL);
        Console.WriteLine("game server stand-in on " + (args.Length > 0 ? args[0] : DEFAULT_URL) + "; end with Ctrl+C");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(string url)
    {
        listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            string answer;
            lock (this) answer = Answer(context.Request.Url.AbsolutePath.TrimStart('/'), form);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string page, System.Collections.Specialized.NameValueCollection f)
    {
        switch (page)
        {
            case "main.php": return Main(f["action"], f);
            case "top.php": return Tops(Id(f["id"]));
            case "read_records.php":
                return "<records>" + string.Concat(RecordsWithStarting().Where(r => r.Location == Int(f["location_id"])).Select(r =>
                    "<record user_id=\"" + r.User + "\" user_name=\"" + X(UserName(r.User)) + "\" location_id=\"" + r.Location + "\" avatar=\"" + Avatar(r.User) + "\" count=\"" + r.Count + "\"/>")) + "</records>";
            case "write_record.php":
                Record record = records.FirstOrDefault(r => r.User == Id(f["user_id"]) && r.Location == Int(f["location_id"]));
                if (record == null) records.Add(record = new Record { User = Id(f["user_id"]), Location = Int(f["location_id"]) });
                record.Count = Math.Max(record.Count, Int(f["count"]));
                return "1";
            case "server_gift.php": return Content("server_gifts");
            case "stock_date.php": return Content("discount", "end");
            case "stock_date_start.php": return Content("discount", "start");
            default: return "";
        }
    }

    private string Main(string action, System.Collections.Specialized.NameValueCollection f)
    {
        switch (action)
        {
            case "read_user":
                User player = Get(Id(f["id"])) ?? NewUser();
                return "<base_info>" + UserXml(player) + "<friends>" + string.Concat(FriendsOf(player.Id).Select(UserXml)) + "</friends>" + GameInfo() + "</base_info>";
            case "get_random_users":
                long self = Id(f["id"]);
                return "<random_users>" + string.Concat(users.Values.Where(u => u.Id != self && !AreFriends(self, u.Id)).Take(RANDOM_USERS).Select(UserXml)) + "</random_users>";
            case "get_users":
                var ids = (f["ids_str"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse);
                return "<users>" + string.Concat(ids.Select(Get).Where(u => u != null).Select(UserXml)) + "</users>";
            case "get_ww":
                User owner = Get(Id(f["id"]));
                if (owner == null) return "<data></data>";
                return "<data><wall wall_id=\"" + owner.Id + "\" wishlist=\"" + X(owner.Wishlist) + "\">" +
                    string.Concat(messages.Where(m => m.Wall == owner.Id).Select(m => "<entry sender_id=\"" + m.Sender + "\" sender_name=\"" + X(UserName(m.Sender)) +
                        "\" sender_level=\"" + Level(m.Sender) + "\" sender_avatar=\"" + Avatar(m.Sender) + "\" message_id=\"" + m.Id + "\" text=\"" + X(m.Text) + "\"/>")) +
                    "</wall><requests>" + string.Concat(requests.Where(r => r.Wall == owner.Id).Select(RequestXml)) + "</requests><friends>" +
                    string.Concat(FriendsOf(owner.Id).Select(UserXml)) + "</friends></data>";
            case "add_wall_message":
                var message = new WallMessage { Id = nextId++, Wall = Id(f["wall"]), Sender = Id(f["sender"]), Text = f["text"] ?? "" };
                messages.Add(message);
                return message.Id.ToString();
            case "delete_message":
                messages.RemoveAll(m => m.Id == Id(f["message"]) && m.Wall == Id(f["wall"]));
                return "1";
            case "delete_request":
                requests.RemoveAll(r => r.Id == Id(f["entry_id"]));
                return "1";
            case "set_wishlist":
                if (Get(Id(f["id"])) != null) Get(Id(f["id"])).Wishlist = f["wishlist"] ?? "";
                return "1";
            case "add_friend":
                if (Get(Id(f["first"])) != null && Get(Id(f["second"])) != null && Id(f["first"]) != Id(f["second"]))
                    friends.Add(Pair(Id(f["first"]), Id(f["second"])));
                return "1";
            case "delete_friend":
                friends.Remove(Pair(Id(f["first"]), Id(f["second"])));
                return "1";
            case "add_friend_code":
                long first = Id(f["first"]), code = Id(f["code"]);
                User friend = Get(code);
                if (friend == null) return "error_code:1";
                if (code == first) return "error_code:2";
                if (AreFriends(first, code)) return "error_code:3";
                friends.Add(Pair(first, code));
                return "<root>" + UserXml(friend) + "</root>";
            case "send_request":
                requests.Add(new Request { Id = nextId++, Wall = Id(f["wall"]), Sender = Id(f["sender"]), Text = f["message"] ?? "", GameId = f["game_id"] ?? "", MessageId = nextId++, Date = DateTime.Now });
                return "1";
            case "set_completed_status":
                foreach (Request r in requests.Where(r => r.Id == Id(f["entry_id"]))) r.Status = 1;
                return "1";
            case "send_gift":
                gifts.Add(new Gift { Id = nextId++, Sender = Id(f["sender"]), Receiver = Id(f["receiver"]), Item = f["game_id"] ?? "", Count = Int(f["count"]), Date = DateTime.Now });
                return "1";
            case "get_gifts":
                return "<gifts>" + string.Concat(gifts.Where(g => g.Receiver == Id(f["receiver"])).Select(g =>
                    "<gift id=\"" + g.Id + "\" sender=\"" + g.Sender + "\" receiver=\"" + g.Receiver + "\" count=\"" + g.Count + "\" date=\"" + g.Date.ToString("s") + "\" item=\"" + X(g.Item) + "\"/>")) + "</gifts>";
            case "take_gift":
                gifts.RemoveAll(g => g.Id == Id(f["gift_id"]));
                return "1";
            case "take_all_gifts":
                gifts.RemoveAll(g => g.Receiver == Id(f["receiver"]));
                return "1";
            case "write_user":
                User written = Get(Id(f["id"]));
                if (written == null) return "0";
                written.Name = f["name"] ?? written.Name;
                written.Level = Int(f["level"]);
                written.Avatar = Int(f["avatar"]);
                return "1";
            case "get_news": return Content("game_news");
            case "exist_user": return Get(Id(f["id"])) != null ? "1" : "0";
            case "game_info": return GameInfo();
            default: return "";
        }
    }

    /// <summary>An element of server_content.xml as it stands now, or one of its attributes.</summary>
    private static string Content(string element, string attribute = null)
    {
        var node = (System.Xml.XmlElement)ContentNode(element);
        return attribute == null ? node.OuterXml : node.GetAttribute(attribute);
    }

    private static System.Xml.XmlNode ContentNode(string element)
    {
        var content = new System.Xml.XmlDocument();
        content.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "server_content.xml"));
        return content.DocumentElement.SelectSingleNode(element);
    }

    private string Tops(long playerId)
    {
        Func<Record, string> xml = r => "<record user_id=\"" + r.User + "\" location_id=\"" + r.Location + "\" user_name=\"" + X(UserName(r.User)) +
            "\" user_level=\"" + Level(r.User) + "\" user_avatar=\"" + Avatar(r.User) + "\" user_count=\"" + r.Count + "\" top_position=\"" +
            (1 + records.Count(o => o.Location == r.Location && o.Count > r.Count)) + "\"/>";
        return "<records><all_records>" + string.Concat(RecordsWithStarting().Select(xml)) + "</all_records><player_records>" +
            string.Concat(records.Where(r => r.User == playerId).Select(xml)) + "</player_records></records>";
    }

    /// <summary>The records, and for a room nobody has a record in yet the starting record of server_content.xml.</summary>
    private IEnumerable<Record> RecordsWithStarting()
    {
        var starting = ContentNode("tops").ChildNodes.OfType<System.Xml.XmlElement>()
            .Where(t => !records.Any(r => r.Location == Int(t.GetAttribute("location_id"))))
            .Select(t => new Record { User = 0, Location = Int(t.GetAttribute("location_id")), Count = Int(t.GetAttribute("count")) });
        return records.Concat(starting).ToList();
    }

    private User NewUser()
    {
        var user = new User { Id = nextId++ };
        user.Name = "Player" + user.Id;
        users[user.Id] = user;
        return user;
    }

    private User Get(long id) { User u; return users.TryGetValue(id, out u) ? u : null; }
    private string UserName(long id) { return Get(id) == null ? "" : Get(id).Name; }
    private int Level(long id) { return Get(id) == null ? 1 : Get(id).Level; }
    private int Avatar(long id) { return Get(id) == null ? 1 : Get(id).Avatar; }
    private static Tuple<long, long> Pair(long a, long b) { return Tuple.Create(Math.Min(a, b), Math.Max(a, b)); }
    private bool AreFriends(long a, long b) { return friends.Contains(Pair(a, b)); }
    private IEnumerable<User> FriendsOf(long id) { return users.Values.Where(u => u.Id != id && AreFriends(id, u.Id)); }
    private static string GameInfo() { return "<game_info stock_enabled=\"0\" game_version=\"" + GAME_VERSION + "\"/>"; }
    private static long Id(string s) { long v; return long.TryParse(s, out v) ? v : -1; }
    private static int Int(string s) { int v; return int.TryParse(s, out v) ? v : 0; }
    private static string X(string s) { return SecurityElement.Escape(s ?? ""); }

    private static string UserXml(User u)
    {
        return "<user id=\"" + u.Id + "\" name=\"" + X(u.Name) + "\" level=\"" + u.Level + "\" avatar_id=\"" + u.Avatar + "\" wishlist=\"" + X(u.Wishlist) + "\"/>";
    }

    private string RequestXml(Request r)
    {
        return "<request id=\"" + r.Id + "\" wall_id=\"" + r.Wall + "\" sender_id=\"" + r.Sender + "\" item_id=\"" + r.Id + "\" item_game_id=\"" + X(r.GameId) +
            "\" message_id=\"" + r.MessageId + "\" message_text=\"" + X(r.Text) + "\" sender_name=\"" + X(UserName(r.Sender)) + "\" sender_level=\"" + Level(r.Sender) +
            "\" sender_avatar=\"" + Avatar(r.Sender) + "\" date=\"" + r.Date.ToString("s") + "\" status=\"" + r.Status + "\"/>";
    }
}
