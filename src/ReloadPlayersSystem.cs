/*
 * Counts down to the next Players reload and triggers it. Every frame it compares the stored
 * players update time with the configured interval. When that interval is exceeded, it stamps the
 * time, shows a wait indicator and requests a new user list, which is then passed to PlayersPanel.
 * The timer text shows the time left until the next reload. The reload button passes its price and
 * currency to a reload transaction.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

public class ReloadPlayersSystem : MonoBehaviour
{
    public SpriteText timerText;
    public SpriteText priceText;
    public SpriteBase moneyTypeSprite;
    public UIButton reloadButton;
    MoneyType reloadMoneyType;
    Int32 reloadPrice = 3;
    readonly ReloadPlayersTransaction transaction = new ReloadPlayersTransaction();

    /// <summary>
    /// Shows a zero timer until the first Update, then sets the price text and the currency icon:
    /// gold for gold and silver for every other type.
    /// </summary>
    public void Init()
    {
        timerText.Text = "00:00:00";
        priceText.Text = reloadPrice.ToString();
        if (reloadMoneyType == MoneyType.gold)
        {
            moneyTypeSprite.SetTex(TexturesHolder.GetGoldTexture());            
        }
        else
        {
            moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());            
        }
        reloadButton.SetValueChangedDelegate(OnReloadButton);
    }

    //то что отсчитывает таймер
    void Update()
    {
        // определить что пора переключить.
        var lastTime = Game.GetGameState().GetPlayersUpdateTime();
        var currentTime = DateTime.Now;
        var interval = currentTime - lastTime;

        // Stamping the time first restarts the countdown immediately, so this branch runs at most
        // once per interval.
        if (interval.TotalSeconds > Settings.GetUpdatePlayersInterval())
        {
            Game.GetGameState().SetPlayersUpdateTime(DateTime.Now);

            // анимируем перезагрузку списка объекта
            var waitOp = (GameObject) GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -200), Quaternion.identity);

			WaitOperationObject op = waitOp.GetComponent<WaitOperationObject>();

            // дождемся нового списка
			waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate(System.Collections.Generic.List<Veltafen.Data.UserData> lst)
            {	
                // The list is passed on only while a PlayersPanel instance and its game object
                // still exist. The wait indicator is closed either way.
                if ((bool)PlayersPanel.Instance && (bool)PlayersPanel.Instance.gameObject)
                {
                    PlayersPanel.Instance.Init(lst);
                }

				op.OnSuccess();
            }, delegate()
            {
                op.OnFail();
            });

            // инициализация
            op.Init(null, null, null, 30f);

            // Запрашиваем список пользователей вручную
            NetworkManager.Instance.RequestNewRandomUsers();
        }

        // обновим текст таймера
        timerText.Text = GetTimerText();
    }

    /// <summary>
    /// Remaining seconds = last update + interval − now. With an interval of 600 and a last update
    /// 590 seconds ago, free = 10, shown as 0 h 0 m 10 s.
    /// </summary>
    string GetTimerText()
    {
        DateTime time =  Game.GetGameState().GetPlayersUpdateTime().AddSeconds(Settings.GetUpdatePlayersInterval());
        var free = (int)(time - DateTime.Now).TotalSeconds;
        int h, m, s;
        Utils.Sec2HMS (free, out h, out m, out s);
        return TextUtils.FormatTime(h, m, s);
    }

    void OnReloadButton(IUIObject btn)
    {
        transaction.Transaction(new ReloadPlayersTransaction.ShopInitData()
        {
            Price = reloadPrice,
            MoneyType = reloadMoneyType
        });
    }
}
