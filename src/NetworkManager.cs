/*
 * Wraps the game's HTTP traffic with the server: most public methods start a coroutine that posts
 * a WWWForm (usually to MAIN_URL with an "action" field), waits for the response, updates one of
 * the data managers this object owns (users, wall, wishlists, gifts, records, news, tops) and
 * usually reports the outcome through MessageSender. Awake keeps the first instance alive across
 * scenes, registers the exist-user callbacks and starts the periodic game-info poll. Load restores
 * SaveInfo through SaveManager and calls CorInit, which reads the player and friends, fills
 * wishlists, fetches tops and records and sets playerInitialized. CorInit and the random-user
 * requests call Save, which persists the player id and random-user ids, and a 30-second retry loop
 * repeats the load on iPhone until initialization succeeds.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;
using Veltafen.Network;
using Veltafen.DataResources;
using Veltafen.Data;

/// <summary>
/// Менеджер запросов с сервера
/// </summary>
[RequireComponent(typeof(ExistUserHandler))]
public class NetworkManager : Singleton<NetworkManager>, ISaveableObject, ISaveable<NetworkManager.SaveInfo>, IStorageManager
{
	/// <summary>
	/// MAIN_URL serves many operations, told apart by the "action" form field; the record and top
	/// endpoints below take their own fields without an action.
	/// </summary>
	public static readonly string MAIN_URL = CrSettings.ServerUrl + "main.php";
	public static readonly string BASE_INFO_URL = CrSettings.ServerUrl + "base_info.php";
	public static readonly string RECORD_URL = CrSettings.ServerUrl + "write_record.php";
	public static readonly string READ_RECORDS_URL = CrSettings.ServerUrl + "read_records.php";
	public static readonly string TOP_URL = CrSettings.ServerUrl + "top.php";
	public static readonly string SERVER_GIFT_URL = CrSettings.ServerUrl + "server_gift.php";
	
	/// <summary>
	/// Server-side switches fetched by CorGetGameInfo; StockEnabled is an int read as a flag, where
	/// any nonzero value means on.
	/// </summary>
	public class GameInfo
	{
		public int StockEnabled { get; set; }
		public int GameVersion { get; set; }
		
		public override string ToString ()
		{
			return string.Format ("[GameInfo: StockEnabled={0}, GameVersion={1}]", StockEnabled, GameVersion);
		}
	}
	
	
	/// <summary>
	/// Stays null until the first successful CorGetGameInfo. The loop started in Awake first
	/// fetches only after 600 seconds unless GetGameInfo is called earlier, and until then
	/// IsStockEnabled returns false.
	/// </summary>
	private NetworkManager.GameInfo gameInfo;
	/// <summary>
	/// Set to true only at the end of a successful CorInit; CorTryInit and
	/// LoadWhenInternetBecomeReachable stop retrying once it is true.
	/// </summary>
	private bool playerInitialized = false;
	/// <summary>
	/// Replaced as a whole by each successful banner parse; textureList, by contrast, is appended
	/// to as each image download finishes, so its order follows completion time, not banner order.
	/// </summary>
	private List<NetworkManagerBanners> bannersList = new List<NetworkManagerBanners>();
	private List<Texture2D> textureList = new List<Texture2D>();
	
	/// <summary>
	/// Result of parsing the read_user response: the player plus the friend list that CorInit hands
	/// to userDataManager and uses for wishlists.
	/// </summary>
	public class InitInfo
	{
		public Veltafen.Data.UserData Player { get; set; }
		public List<Veltafen.Data.UserData> Friends { get; set; }
	}
	
	/// <summary>
	/// SimpleLoad replaces this with a fresh instance on every load, so callers that kept the
	/// object returned by GetUserManager before a load still hold the old instance.
	/// </summary>
	private Veltafen.Network.ServerUserDataManager userDataManager = new Veltafen.Network.ServerUserDataManager ();
	private Veltafen.Network.WallManager wallManager = new Veltafen.Network.WallManager ();
	private Veltafen.Network.WishlistManager wishlistManager = new Veltafen.Network.WishlistManager ();
	/// <summary>
	/// Starts empty and is filled only by a successful CorGetGifts.
	/// </summary>
	private Veltafen.Network.GiftManager giftManager = new GiftManager (new List<GiftData> ());
	private Veltafen.Data.RecordsManager recordsManager = new RecordsManager ();
	private Veltafen.Network.NewsManager newsManager = new Veltafen.Network.NewsManager ();
	/// <summary>
	/// Replaced by a new instance on each successful CorReadTops, so a reference taken earlier from
	/// GetTopManager does not see later results.
	/// </summary>
	private TopManager topManager = new TopManager (new List<TopData> (), new List<TopData> ());
	
	/*
	 * Network values
	 */
	private string str_code = string.Empty;
	
	/// <summary>
	/// Persisted snapshot built by GetSaveable and read back by SimpleLoad: the player id to log in
	/// with, the cached random-user ids and their timer.
	/// </summary>
	public class SaveInfo
	{
		public long id;
		
		public List<long> randomUsers;
		public int randomUserTimer;
		
		public System.DateTime saveTime;	//Время последнего сохранения
	}
	
	/// <summary>
	/// Игровая инфоромация
	/// </summary>
	/// <param name="gInfo">game info</param>
	public void SetGameInfo (NetworkManager.GameInfo gInfo)
	{
		this.gameInfo = gInfo;
	}
	
	/// <summary>
	/// Включен ли режим дразнилки, потеря своего кейса
	/// </summary>
	/// <returns><c>true</c>Да<c>false</c> Нет </returns>
	public bool IsStockEnabled ()
	{
		// No game info received yet counts as disabled.
		if (this.gameInfo == null) {
			return false;
		}
		
		// Any nonzero value enables it; for example StockEnabled = 2 returns true.
		if (this.gameInfo.StockEnabled != 0) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Static, so it survives scene loads and the destruction of duplicate objects; the first
	/// instance to run Awake claims it and every later instance destroys itself.
	/// </summary>
	private static bool managerInitialized = false;
	
	#region Connection
	
	private void Awake ()
	{
		Debug.Log ("Network Manager : Awake");
		
		//Инициализация - отсылка запросов на сервер
		if (!managerInitialized) {
			managerInitialized = true;
			// Keeps this object, its running coroutines and its managers alive across scene
			// changes.
			DontDestroyOnLoad (gameObject);
			
			// RequireComponent guarantees the handler exists; its callbacks lead to OnExistUser,
			// which starts CorInit.
			GetComponent<ExistUserHandler> ().RegisterAction (OnExistUser, OnExistUserError);
			
			// The loop waits 600 seconds before its first request.
			StartCoroutine (this.CorGameInfoLoop ());
		} else {
			//Менеджер инициализируется после уничтоежния страрого, поэтому Awake может быть вызван несколько раз.   
			UnityEngine.Object.Destroy (gameObject);
			// The duplicate is destroyed so only the first manager keeps state and answers
			// requests.
			return;
		}
	}
	
	public bool PlayerInitialized ()
	{
		Debug.Log ("Network Manager : PlayerInitialized");
		
		return playerInitialized;
	}
	
	public TopManager GetTopManager ()
	{
		return this.topManager;
	}
	
	/// <summary>
	/// Получить случайных пользователей
	/// </summary>
	public void RequestNewRandomUsers ()
	{
		StartCoroutine (CorGetRandomUsers (userDataManager.GetPlayerId ()));
	}
	
	/// <summary>
	/// Chooses where random users come from: saved ids are refreshed by id through get_users; with
	/// no saved ids, a new random set is requested only when more than GetUpdatePlayersInterval
	/// seconds have passed since the last players update. For example, with an interval of 3600 and
	/// a last update two hours ago, 7200 &gt; 3600, so get_random_users is sent.
	/// </summary>
	public void GetRandomUsers ()
	{
		Debug.Log ("Network Manager : GetRandomUsers");
		
		if (this.userDataManager.HasSavedRandomUsers ()) {
			Debug.Log (" has saved users");
			
			StartCoroutine (CorGetUsers (this.userDataManager.GetRandomUsersIds ()));
		} else {
			Debug.Log (" not has saved random users");
			//Если игрок зашел первый раз или долго не был в игре
			if ((System.DateTime.Now - Game.GetGameState ().GetPlayersUpdateTime ()).TotalSeconds > Veltafen.DataResources.Settings.GetUpdatePlayersInterval ()) {
				StartCoroutine (CorGetRandomUsers (userDataManager.GetPlayerId ()));
			} else {
				//Не подгружаем случайных пользователей с сервера, после первоначальной загрузки, время обновления не закончилось
				Debug.Log ("DONT LOAD RANDOM USER, TIMEOUT NOT COMPLETE");
				
				// Inside the interval the saved id list is sent as is; either way listeners get
				// SendRandomUsersReceivedMessage.
				StartCoroutine (CorGetUsers (userDataManager.GetRandomUsersIds ()));
			}
		}
	}
	
	public void ReadWall (long id)
	{
		StartCoroutine (CorReadWall (id));
	}
	
	public void AddWallMessage (long wall, long sender, string text)
	{
		StartCoroutine (CorAddWallMessage (wall, sender, text));
	}
	
	/// <summary>
	/// Only Message and Request entries are sent to the server; any other entry type is ignored.
	/// </summary>
	public void RemoveWallMessage (IWallEntry we)
	{
		if (we.GetEntryType () == EntryType.Message) {
			StartCoroutine (CorDeleteWallMessage (we));
		} else if (we.GetEntryType () == EntryType.Request) {
			StartCoroutine (CorDeleteRequest (we));
		}
	}
	
	public void WriteWishlist (long userId)
	{
		StartCoroutine (CorWriteWishlist (userId));
	}
	
	public void AddFriend (long first, long second)
	{
		StartCoroutine (this.CorAddFriend (first, second));
	}
	
	public void DeleteFriend (long first, long second)
	{
		StartCoroutine (this.CorDeleteFriend (first, second));
	}
	
	public void AddFriendCode (long first, long code)
	{
		StartCoroutine (this.CorAddCodeFriend (first, code));
	}
	
	public void SendRequest (long wall, long sender, string msg, string game_id)
	{
		StartCoroutine (CorSendRequest (wall, sender, msg, game_id));
		
		Debug.Log ("message sended with params: " + wall + "," + sender + ", " + msg + ", " + game_id);
	}
	
	public void SendGift (long sender, long receiver, string game_id, int count)
	{
		Debug.Log ("Network Manager : SendGift : sender: " + sender);
		Debug.Log ("Network Manager : SendGift : receiver" + receiver);
		Debug.Log ("Network Manager : SendGift : game_id" + game_id);
		Debug.Log ("Network Manager : SendGift : count" + count);
		
		// The counter is increased when the send starts, before and regardless of the server
		// result.
		Game.GetGameCountersManager ().IncreaseCounter ("AC_SEND_N_GIFTS", 1);
		
		StartCoroutine (this.CorSendGift (sender, receiver, game_id, count));
	}
	
	public void GetGifts (long receiver)
	{
		StartCoroutine (CorGetGifts (receiver));
	}
	
	public void TakeGift (GiftData data)
	{
		StartCoroutine (this.CorTakeGift (data));
	}
	
	public void TakeAllGifts (long receiver)
	{
		StartCoroutine (this.CorTakeAllGifts (receiver));
	}
	
	public void WriteRecord (long user, string user_name, int location, int count)
	{
		Debug.Log ("Network Manager : WriteRecord");
		
		StartCoroutine (CorWriteRecord (user, user_name, location, count));
	}
	
	public void WriteUser (long user_id, string uname, int level, int avatar)
	{
		Debug.Log ("Network Manager : WriteUser");
		
		StartCoroutine (this.CorWriteUser (user_id, uname, level, avatar));
	}
	
	public void GetNews ()
	{
		StartCoroutine (this.CorGetNews ());
	}
	
	public void SetCompletedStatus (long entry_id)
	{
		StartCoroutine (this.CorSetCompletedStatus (entry_id));
	}
	
	public void GetGameInfo ()
	{
		StartCoroutine (this.CorGetGameInfo ());
	}
	
	/// <summary>
	/// Загоняем информацию о банерах в List
	/// если строка не пустная
	/// то на основе списка получаем список текстур 
	/// </summary>
	/// <returns>The GE tB anners info.</returns>
	/// <param name="Url">URL. ссылка</param>
	private IEnumerator CorGETBannersInfo (string Url)
	{
		// Downloads the banner list. On a network error the previous bannersList is kept, and
		// image downloads still start for whatever it holds.
		WWW www = new WWW (Url);
		
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("Fail to connect ");
		} else {		
			this.bannersList = new BannerParser ().ParseBanners (www.text);
			Debug.Log (www.text);
		}
		
		if (this.bannersList.Count > 0) {
			for (int i = 0; i < this.bannersList.Count; i++) {
				// Each image loads in its own parallel coroutine, so textures arrive in completion
				// order.
				StartCoroutine (this.GetImageFromUrl (this.bannersList [i].GetImageUrl ()));
			}
		}
	}
	
	private IEnumerator GetImageFromUrl (string url)
	{		
		// Banners with an empty image URL add no texture, so textureList can be shorter than
		// bannersList.
		if (url != string.Empty) {
			WWW www = new WWW (url);
			yield return www;
			Texture2D newTexture = www.texture;
			
			this.textureList.Add (newTexture);
		}
	}
	
	#endregion
	
	#region Load data from server
	
	/// <summary>
	/// Корутина инициализации! запрос прогресса.
	/// </summary>
	private IEnumerator CorInit (long id)
	{
		// Logs the player in with the given id, or -1 when there is no saved or existing user. On
		// a network error or a null parse the coroutine ends without setting playerInitialized,
		// which leaves the retry paths active.
		Debug.Log ("Network Manager : CorInit ");
		
		Debug.Log ("Network Manager : CorInit : User id : " + id);
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "read_user");
		form.AddField ("id", (int)id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		Debug.Log ("Network Manager : CorInit : WWW TEXT : " + www.text);
		
		if (www.error != null) {
			Debug.LogError ("Player initializing error " + www.error);
			
			Debug.LogError ("Fail to connect ");
		} else {
			Debug.Log ("Network Manager : CorInit : Connect To Server");
			
			InitInfo info = new InitInfoParser ().Parse (www.text);
			
			if (info == null) {
				//Чет произошло с парсером
				yield break;
			}
			
			// The player must be stored before CorReadTops starts, because that coroutine reads
			// the id from userDataManager.
			userDataManager.SetPlayer (info.Player);
			Debug.Log ("Network Manager : CorInit : User id : " + info.Player.GetId ());
			
			userDataManager.SetFriends (info.Friends);
			
			#region XCode Analytics
			Singleton<XCODE>.GetSingleton ().SendLoginEvent ((int)info.Player.GetId ());
			
			// The friend count falls back to 0 when no friend list was parsed.
			int numFriends = info.Friends == null ? 0 : info.Friends.Count;
			Singleton<XCODE>.GetSingleton ().SendNumberFriendsEvent ((int)info.Player.GetId (), numFriends);
			#endregion XCode Analytics
			
			// Wishlists arrive inside each user record, so the player's and every friend's local
			// wishlist is overwritten from the server copy.
			wishlistManager.ReplaceWishlist (info.Player.GetId (), info.Player.GetWishlist ());
			
			foreach (Veltafen.Data.UserData f in info.Friends) {
				wishlistManager.ReplaceWishlist (f.GetId (), f.GetWishlist ());
			}
			
			StartCoroutine (CorReadTops ());
			StartCoroutine (CorReadRecords2 ());
			
			// Set before Save and CorCheckVersion; from here on CorTryInit exits on its next tick.
			playerInitialized = true;
			
			StartCoroutine (CorCheckVersion ());
			
			// Persists the id the server returned; Save skips ids that are not positive.
			Save ();
		}
	}
	
	public void ReadTops ()
	{
		StartCoroutine (CorReadTops ());
	}
	
	private IEnumerator CorReadTops ()
	{
		Debug.Log ("Network Manager : CorReadTops");
		
		WWWForm form = new WWWForm ();
		
		Debug.Log ("Network Manager : CorReadTops : userDataManager : " + (int)userDataManager.GetPlayerId ());
		
		// Sends the player id as an int form field.
		form.AddField ("id", (int)this.userDataManager.GetPlayerId ());
		
		WWW www = new WWW (TOP_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.Log ("error of top request");
		} else {
			// On error the previous topManager stays in place.
			this.topManager = new TopDataParser ().GetManager (www.text);
		}
	}
	
	private IEnumerator CorReadRecords2 ()
	{
		Debug.Log ("Network Manager : CorReadRecord2");
		
		// Records are read only for locations of type search, one request per location.
		List<Veltafen.DataResources.Location> locations = Veltafen.DataResources.Res.GetLocationManager ().GetLocations ();
		RecordsParser rp = new RecordsParser ();
		
		for (int i = 0; i < locations.Count; i++) {
			if (locations [i].GetLocationType () == LocationType.search) {
				WWWForm form = new WWWForm ();
				form.AddField ("location_id", locations [i].GetId ());
				
				WWW www = new WWW (READ_RECORDS_URL, form);
				// Each request is awaited before the next location starts, so n search locations
				// take n sequential round trips; a failed location is skipped with no message.
				yield return www;
				
				if (www.error != null) {
				} else {
					XmlDocument doc = new XmlDocument ();
					doc.LoadXml (www.text);
					
					// Only a root element named records is parsed, and its entries are added to
					// recordsManager.
					foreach (XmlNode root in doc.ChildNodes) {
						if (root.Name == "records") {
							List<RecordData> recs = rp.Read (root);
							
							this.recordsManager.AddRecords (recs);
						}
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// Returns the first records element under a base_info root, or null when either element is
	/// missing.
	/// </summary>
	private XmlNode GetRecordsNode (string xml)
	{
		Debug.Log ("Network Manager : GetRecordsNode");
		
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml (xml);
		
		foreach (XmlNode root in doc.ChildNodes) {
			if (root.Name == "base_info") {
				foreach (XmlNode child in root.ChildNodes) {
					if (child.Name == "records") {
						return child;
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Asks the server for a new random set for this player; listeners receive null on a network
	/// error.
	/// </summary>
	private IEnumerator CorGetRandomUsers (long id)
	{
		Debug.Log ("Network Manager : CorGetRandomUsers");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "get_random_users");
		form.AddField ("id", (int)id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("Network error: " + www.error);

			MessageSender.SendRandomUsersReceivedMessage (null);
		} else {
			Debug.Log ("RANDOM USERS RECEIVED!!!!!!!!!!!!!");
			
			List<UserData> randomUsers = new RandomUsersParser ().Parse (www.text);
			userDataManager.SetRandomUsers (randomUsers);
			// Ids are stored alongside the users and saved, so the next GetRandomUsers call takes
			// the saved-ids branch.
			userDataManager.SetRandomUsersIds (randomUsers.Select (u => u.GetId ()).ToList ());
			
			Save ();
			
			MessageSender.SendRandomUsersReceivedMessage (userDataManager.GetRandomUsers ());
		}
	}
	
	private IEnumerator CorGetUsers (List<long> ids)
	{
		Debug.Log ("Network Manager : CorGetUsers");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "get_users");
		// The id list is joined by the AsString extension into the single ids_str field.
		form.AddField ("ids_str", ids.AsString<long> ());
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("Network error: " + www.error);
			
			MessageSender.SendRandomUsersReceivedMessage (null);
		} else {
			List<UserData> users = new UsersParser ().Parse (www.text);
			userDataManager.SetRandomUsers (users);
			// Saved ids are rebuilt from the response, so any id the server no longer returns
			// drops out of the saved list.
			userDataManager.SetRandomUsersIds (users.Select (u => u.GetId ()).ToList ());
			
			Save ();
			
			MessageSender.SendRandomUsersReceivedMessage (userDataManager.GetRandomUsers ());
		}
	}
	
	/// <summary>
	/// Loads a wall and, from the same response, that user's wishlist; listeners receive null on a
	/// network error.
	/// </summary>
	private IEnumerator CorReadWall (long id)
	{
		Debug.Log ("read wall");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "get_ww");
		form.AddField ("id", (int)id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			MessageSender.SendWallReceivedMessage (null);
		} else {
			print ("Wall received: " + www.text);
			
			Wall w = new WallParser ().GetWall (www.text);
			
			// The friend list is refreshed only when the wall belongs to the player.
			if (w.GetId () == this.userDataManager.GetPlayerId ()) {
				this.userDataManager.SetFriends (new WallParser ().GetFriends (www.text));
			}
			
			XmlWishlistReader.Result wishlistData = new XmlWishlistReader ().Parse (www.text);
			
			// A wishlist parse failure is logged, but the wall is still stored and delivered.
			if (wishlistData != null) {
				print ("replace wishlist : " + wishlistData.WishlistStr);
				wishlistManager.ReplaceWishlist (wishlistData.UserId, wishlistData.WishlistStr);
			} else {
				Debug.LogError ("error of parsing wishlist");
			}
			
			wallManager.SetWall (w);
			wallManager.PrintWall (w.GetId ());
			
			MessageSender.SendWallReceivedMessage (w);
		}
	}
	
	/// <summary>
	/// The server answers with the new message id as plain text.
	/// </summary>
	private IEnumerator CorAddWallMessage (long wall, long sender, string text)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("wall", (int)wall);
		form.AddField ("sender", (int)sender);
		form.AddField ("text", text);
		form.AddField ("action", "add_wall_message");
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			print ("Error send message: " + www.error);
			
			MessageSender.SendWallEntryAddedMessage (null);
		} else {
			long message_id;
			
			// If the body is not a number, TryParse leaves 0, so a response such as "abc" is
			// reported as a failure through the else branch below.
			long.TryParse (www.text, out message_id);
			
			if (message_id > 0) {
				// The local entry takes name, level and avatar from the current player's stats,
				// and the wall is updated without another server read.
				IWallEntry we = GetWallManager ().AddWallMessage (wall, sender, message_id, text, Game.GetPlayerStats ().GetName (), Game.GetPlayerStats ().GetLevel (), Game.GetPlayerStats ().GetAvatar ());
				
				GetWallManager ().PrintWall (wall);
				
				MessageSender.SendWallEntryAddedMessage (we);
			} else {
				print ("Error send message: " + message_id);
				
				MessageSender.SendWallEntryAddedMessage (null);
			}
		}
	}
	
	private IEnumerator CorDeleteWallMessage (IWallEntry we)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "delete_message");
		form.AddField ("wall", (int)we.GetWallId ());
		form.AddField ("sender", (int)we.GetSenderId ());
		form.AddField ("message", (int)we.GetMessage ().GetId ());
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) { //Ошибка
			// Failure is signalled with wall and message ids of -1.
			MessageSender.SendWallEntryDeletedMessage (-1, -1);
		} else { //Успешное выполнение
			wallManager.RemoveWallMessage (we.GetWallId (), we.GetMessage ().GetId ());
			
			MessageSender.SendWallEntryDeletedMessage (we.GetWallId (), we.GetMessage ().GetId ());
		}
	}
	
	private IEnumerator CorDeleteRequest (IWallEntry we)
	{
		Debug.Log ("Network Manager : CorDeleteRequest");
		
		// RemoveWallMessage routes only Request entries here, so this cast holds for entries whose
		// type reports Request.
		RequestWallEntry rwe = (RequestWallEntry)we;
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "delete_request");
		form.AddField ("entry_id", (int)rwe.GetEntryId ());
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) { //Ошибка
			Debug.LogError ("error of deleting request: " + www.error);
			
			MessageSender.SendWallEntryDeletedMessage (-1, -1);
		} else { //Успешное выполнение
			wallManager.RemoveWallMessage (we.GetWallId (), we.GetMessage ().GetId ());
			
			MessageSender.SendWallEntryDeletedMessage (we.GetWallId (), we.GetMessage ().GetId ());
			
			Debug.Log (www.text);
		}
	}
	
	/// <summary>
	/// Sends the locally held wishlist string for the user; no message is sent on either outcome,
	/// and errors are only logged.
	/// </summary>
	private IEnumerator CorWriteWishlist (long userId)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "set_wishlist");
		form.AddField ("id", (int)userId);
		form.AddField ("wishlist", GetWishlistManager ().GetWishlistString (userId));
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError (www.error);
		}
	}
	
	private IEnumerator CorAddFriend (long first, long second)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "add_friend");
		form.AddField ("first", (int)first);
		form.AddField ("second", (int)second);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError (www.error);
		}
	}
	
	private IEnumerator CorDeleteFriend (long first, long second)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "delete_friend");
		form.AddField ("first", (int)first);
		form.AddField ("second", (int)second);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError (www.error);
		}
	}
	
	/// <summary>
	/// Result codes reach listeners through SendFriendAddedCodeMessage: 3 for a network error, N
	/// for a server body "error_code:N", -1 with the user on success, 4 when no user element was
	/// found.
	/// </summary>
	private IEnumerator CorAddCodeFriend (long first, long code)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("action", "add_friend_code");
		form.AddField ("first", (int)first);
		form.AddField ("code", (int)code);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			MessageSender.SendFriendAddedCodeMessage (null, 3);
		} else {
			if (!string.IsNullOrEmpty (www.text)) {
				if (www.text.StartsWith ("error_code")) {
					// For example "error_code:7" splits on ':' into two parts and yields 7; a body
					// that splits into any other number of parts sends no message, and so does an
					// empty body.
					string[] eArr = www.text.Split (new char[]{':'}, System.StringSplitOptions.RemoveEmptyEntries);
					
					if (eArr.Length == 2) {
						int ecode = int.Parse (eArr [1]);
						
						MessageSender.SendFriendAddedCodeMessage (null, ecode);
					}
				} else {
					UserData data = null;
					
					XmlDocument doc = new XmlDocument ();
					
					print (www.text);
					
					doc.LoadXml (www.text);
					
					foreach (XmlNode root in doc.ChildNodes) {
						if (root.Name == "root") {
							// If several user elements are present, the last one read wins.
							foreach (XmlNode user in root.ChildNodes) {
								if (user.Name == "user") {
									data = new XmlUserDataReader ().Read (user);
								}
							}
						}
					}
					
					if (data != null) {
						// The friend is added locally and the friend counter increases only when
						// user data was parsed.
						userDataManager.AddFriend (data);
						
						Game.GetGameCountersManager ().IncreaseCounter ("AC_N_FRIENDS", 1);
						
						MessageSender.SendFriendAddedCodeMessage (data, -1);
					} else {
						MessageSender.SendFriendAddedCodeMessage (null, 4);
					}
				}
			}
		}
	}
	
	
	private IEnumerator CorSendRequest (long wall, long sender, string msg, string game_id)
	{
		Debug.Log ("Network Manager : CorSendRequest");
		
		Debug.Log ("Network Manager : CorSendGift : Wall   : " + wall);
		Debug.Log ("Network Manager : CorSendGift : Sender : " + sender);
		Debug.Log ("Network Manager : CorSendGift : Msg  : " + msg);
		Debug.Log ("Network Manager : CorSendGift : Game_id  : " + game_id);
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "send_request");
		form.AddField ("wall", (int)wall);
		form.AddField ("sender", (int)sender);
		
		form.AddField ("message", msg);
		form.AddField ("game_id", game_id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("error: " + www.error);
			
			// The second argument is 0 in both branches; a null request object is what marks
			// failure.
			MessageSender.RequestSendedMessage (null, 0);
		} else {
			Debug.Log ("message sended: " + www.text);
			
			MessageSender.RequestSendedMessage (
				new RequestSendedHandler.RequestData () {Wall = wall, Sender = sender, Msg = msg, ItemId = game_id}, 0);
		}
	}
	
	private IEnumerator CorSendGift (long sender, long receiver, string game_id, int count)
	{
		Debug.Log ("Network Manager : CorSendGift");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "send_gift");
		form.AddField ("sender", (int)sender);
		form.AddField ("receiver", (int)receiver);
		form.AddField ("game_id", game_id);
		form.AddField ("count", count);
		
		Debug.Log ("Network Manager : CorSendGift : Sender   : " + sender);
		Debug.Log ("Network Manager : CorSendGift : Receiver : " + receiver);
		Debug.Log ("Network Manager : CorSendGift : Gift_id  : " + game_id);
		Debug.Log ("Network Manager : CorSendGift : count   : " + count);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		Debug.Log ("Network Manager : CorSendGift : WWW Text   : " + www.text);
		
		if (www.error != null) {
			Debug.LogError ("Network Manager : CorSendGift : gift send error: " + www.error);
			
			// As with requests, failure is marked by null data and success carries the sent values
			// back.
			MessageSender.SendGiftSendedMessage (null, 0);
		} else {
			Debug.Log ("Network Manager : CorSendGift : gift sended successfull");
			
			MessageSender.SendGiftSendedMessage (
				new GiftSendedHandler.MessageData () {Sender = sender, Receiver = receiver, GiftId = game_id, Count = count}, 
				0);
		}
	}
	
	private IEnumerator CorGetGifts (long receiver)
	{
		Debug.Log ("Network Manager : CorGetGifts");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "get_gifts");
		form.AddField ("receiver", (int)receiver);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("Network Manager : CorGetGifts : error of receiving gifts");
			
			// Code 100 marks a network failure and -1 marks success; giftManager is changed only
			// on success.
			MessageSender.SendGiftsReceivedMessage (null, 100);
		} else {
			List<GiftData> gifts = new GiftsParser ().GetData (www.text);
			giftManager.SetGifts (gifts);
			
			MessageSender.SendGiftsReceivedMessage (gifts, -1);
		}
	}
	
	private IEnumerator CorTakeGift (GiftData data)
	{
		Debug.Log ("Network Manager :CorTakeGift");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "take_gift");
		form.AddField ("gift_id", (int)data.GetId ());
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			// Follows the convention used by the next coroutines too: 1 means the request failed,
			// -1 means it succeeded.
			MessageSender.SendGiftTakenMessage (data, 1);
		} else {
			MessageSender.SendGiftTakenMessage (data, -1);
		}
	}
	
	private IEnumerator CorTakeAllGifts (long receiver)
	{
		Debug.Log ("Network Manager : CorTakeAllGifts");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "take_all_gifts");
		form.AddField ("receiver", (int)receiver);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			MessageSender.SendTakeAllGiftsMessage (1);
		} else {
			MessageSender.SendTakeAllGiftsMessage (-1);
		}
	}
	
	private IEnumerator CorWriteRecord (long user_id, string user_name, int location_id, int count)
	{
		Debug.Log ("Network Manager : CorWriteRecord");
		
		WWWForm form = new WWWForm ();
		form.AddField ("user_id", (int)user_id);
		form.AddField ("location_id", location_id);
		form.AddField ("count", count);
		form.AddField ("user_name", user_name);
		
		WWW www = new WWW (RECORD_URL, form);
		yield return www;
		
		if (www.error != null) {
			MessageSender.SendRecordWrittenMessage (1);
		} else {
			MessageSender.SendRecordWrittenMessage (-1);
		}
	}
	
	private IEnumerator CorWriteUser (long id, string uname, int level, int avatar)
	{
		Debug.Log ("Network Manager : CorWriteUsers");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "write_user");
		form.AddField ("id", (int)id);
		form.AddField ("name", uname);
		form.AddField ("level", level);
		form.AddField ("avatar", avatar);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("error writing user: " + www.error);
			
			MessageSender.SendPlayerWrittenMessage (1);
		} else {
			MessageSender.SendPlayerWrittenMessage (-1);
		}
	}
	
	private IEnumerator CorGetNews ()
	{
		Debug.Log ("Network Manager : CorGetNews");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "get_news");
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			MessageSender.SendNewsReceivedMessage (null, 1);
		} else {
			print (www.text);
			
			List<NewsData> news = NewsParser.Parse (www.text);
			
			// Storing and announcing the news waits half a second after parsing.
			yield return new WaitForSeconds (0.5f);
			
			newsManager.SetNews (news);
			
			MessageSender.SendNewsReceivedMessage (news, -1);
		}
	}
	
	/// <summary>
	/// Reports whether a user id exists: the server's integer reply is passed as the status with
	/// error -1, while a failed request or a non-integer body gives status -1 and error 1.
	/// </summary>
	private IEnumerator CorExistUser (long id)
	{
		Debug.Log ("Network Manager : CorExistUser");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "exist_user");
		form.AddField ("id", (int)id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError ("exist_user failed request for id: " + id);
			
			MessageSender.SendExistUserMessage (id, -1, 1);
		} else {
			int exist;
			if (int.TryParse (www.text, out exist)) {
				MessageSender.SendExistUserMessage (id, exist, -1);
			} else {
				MessageSender.SendExistUserMessage (id, -1, 1);
			}
		}
	}
	
	private IEnumerator CorSetCompletedStatus (long entry_id)
	{
		Debug.Log ("Network Manager : CorSetCompletedStatus");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "set_completed_status");
		form.AddField ("entry_id", (int)entry_id);
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		if (www.error != null) {
		
		}
	}
	
	private IEnumerator CorGetGameInfo ()
	{
		Debug.Log ("Network Manager : CorGetGameInfo");
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "game_info");
		
		WWW www = new WWW (MAIN_URL, form);
		yield return www;
		
		// The game info is replaced only on a successful request; on failure the old value stays.
		if (www.error == null) {
			NetworkManager.GameInfo gi = new GameInfoRequestParser ().Parse (www.text);
			print ("update game info: " + gi.StockEnabled);
			
			this.SetGameInfo (gi);
		}
	}
	
	private IEnumerator CorGameInfoLoop ()
	{
		// Each cycle waits 600 seconds and then waits for the request to finish, so the real
		// period is 600 seconds plus the request time. The loop runs for the object's whole
		// lifetime.
		while (true) {
			yield return new WaitForSeconds (600);
			yield return StartCoroutine (CorGetGameInfo ());
		}
	}
	
	/// <summary>
	/// On exist user message received.
	/// </summary>
	/// <param name="user">User.</param>
	/// <param name="status">Status.</param>
	private void OnExistUser (long user, int status)
	{
		Debug.Log ("Network Manager : OnExistUser");
		
		// Only status 1 logs in with the given id; any other status logs in with -1.
		if (status == 1) {
			StartCoroutine (CorInit (user));
			Debug.Log ("user with id exist: " + user);
		} else {
			StartCoroutine (CorInit (-1));
			Debug.Log ("user with id not exist: " + user);
		}
	}
	
	private void OnExistUserError (int error)
	{
		Debug.LogError (error);
	}
	
	#endregion
	
	public IUserDataManager GetUserManager ()
	{
		return this.userDataManager;
	}
	
	public IServerUserDataManager GetServerUserManager ()
	{
		return this.userDataManager;
	}
	
	public WallManager GetWallManager ()
	{
		return this.wallManager;
	}
	
	public WishlistManager GetWishlistManager ()
	{
		return this.wishlistManager;
	}
	
	public GiftManager GetGiftManager ()
	{
		return this.giftManager;
	}
	
	public RecordsManager GetRecordsManager ()
	{
		return this.recordsManager;
	}
	
	public NewsManager GetNewsManager ()
	{
		return this.newsManager;
	}
	
	/// <summary>
	/// Snapshot of what is persisted; returns null only when userDataManager is null.
	/// </summary>
	public SaveInfo GetSaveable ()
	{
		if (this.userDataManager != null) {
			SaveInfo si = new SaveInfo ();
			si.id = this.userDataManager.GetPlayerId ();
			si.randomUsers = this.userDataManager.GetRandomUsersIds ();
			si.randomUserTimer = this.userDataManager.GetRandomTimer ();
			si.saveTime = System.DateTime.Now; //Время последнего сохранения
			
			return si;
		} else {
			Debug.LogError ("user data manager is null");
		}
		
		return null;
	}

	public void Save ()
	{
		Debug.Log ("Network Manager : SAVE ");
		
		SaveInfo save = GetSaveable ();
		
		//Сохраняем, только если ID не нулевое и не отрицательное
		if (save.id != 0 && save.id > 0) {
			SaveManager.Save<NetworkManager.SaveInfo> (this);
		} else {
			Debug.LogError ("Network Manager : Save : ID is null or negative, save not complete");
		}
	}
	
	/// <summary>
	/// Starts the initial login and then the periodic retry loop.
	/// </summary>
	public void Load ()
	{
		Debug.Log ("Network Manager : Load ");
		
		SimpleLoad ();
		
		StopCoroutine ("CorTryInit");
		StartCoroutine (this.CorTryInit ());
	}
	
	private void SimpleLoad ()
	{
		// SaveManager locates the data through this object's GetSaveKey.
		NetworkManager.SaveInfo info = SaveManager.Load<NetworkManager.SaveInfo> (this);
		
		if (info != null) {
			Debug.Log ("Network Manager : SIMPLE LOAD : saved data not null ");
			
			Debug.Log ("Network Manager : SIMPLE LOAD : User ID : " + info.id);
			
			// A fresh manager holds only the cached random-user ids and timer until CorInit
			// refills player and friends.
			this.userDataManager = new ServerUserDataManager ();
			this.userDataManager.SetRandomTimer (info.randomUserTimer);
			this.userDataManager.SetRandomUsersIds (info.randomUsers);
			
			StartCoroutine (CorInit (info.id));
		} else {
			Debug.Log ("Network Manager : SIMPLE LOAD : saved data null");
			
			this.userDataManager = new ServerUserDataManager ();
			// With no save, the random timer starts at 28800 and the server login uses id -1.
			this.userDataManager.SetRandomTimer (28800);
			
			StartCoroutine (CorInit (-1));
		}
	}
	
	public void GetBannerInfo ()
	{
		string indefikator = "Test indeficator";
		string url = "http://stats.example/game/stats.php?cmd=start_game&udid=" + indefikator + "&version=1.0&platform=ANDROID_PHONE&store=GOOGLE&game_type=PAID&game_id=SHERLOCK_HOLMES&token=&lang=&region=&timezone=&device=&scr=";
	}
	
	/// <summary>
	/// Returns the live list, so later banner parses replace what this returns only for later
	/// calls.
	/// </summary>
	public List<NetworkManagerBanners> GetBanners ()
	{
		return this.bannersList;
	}
	
	public List<Texture2D> GetTextureBanners ()
	{		
		return this.textureList;
	}
	
	/// <summary>
	/// Checks every 30 seconds. It exits once the player is initialized; until then, on iPhone with
	/// internet reachable, it repeats SimpleLoad, and on other platforms it keeps waiting without
	/// acting.
	/// </summary>
	private IEnumerator CorTryInit ()
	{
		while (true) {
			yield return new WaitForSeconds (30);
			
			if (playerInitialized) {
				yield break;
			} else {
				//Эта ситуация может быть только на iOS
				
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					if (Singleton<XCODE>.GetSingleton ().IsInternetReachable ()) {
						// Each call starts another CorInit and replaces userDataManager again.
						SimpleLoad ();
						print ("load player on iOS when internet reachable");
					}
				}
			}
		}
	}
	
	public void LoadWhenInternetBecomeReachable ()
	{
		// Same condition as the retry loop, checked once on demand.
		if (!playerInitialized && Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Singleton<XCODE>.GetSingleton ().IsInternetReachable ()) {
				Debug.Log ("NETWORKMANAGER : LoadWhenInternetBecomeReachable : ");
				
				SimpleLoad ();
			}
		}
	}
	
	public string GetSaveKey ()
	{
		// Storage key under which SaveManager keeps SaveInfo.
		return "NETWORK_MANAGER";
	}
	
	private IEnumerator CorCheckVersion ()
	{
		// Waits one frame, then polls once a second until the current scene's location type is
		// hallway.
		yield return new WaitForEndOfFrame ();
		
		while (Res.GetLocationManager ().GetLocationType (Singleton<SceneManager>.GetSingleton ().GetSceneId ()) != LocationType.hallway) {
			yield return new WaitForSeconds (1);
		}
	}
}
