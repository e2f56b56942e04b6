using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Представление бонуса для алхимии.
/// </summary>
[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
[AddComponentMenu("Alchemy/Alchemy Bonus View")]
public class AlchemyBonusView : MonoBehaviour 
{
    /// <summary>
    /// Иконка.
    /// </summary>
    [SerializeField]
    private SpriteBase icon;
    /// <summary>
    /// Имя бонуса.
    /// </summary>
    [SerializeField]   
    private SpriteText bonusName;
    /// <summary>
    /// Кол-во бонусов.
    /// </summary>
    [SerializeField]   
    private SpriteText bonusCount;
    /// <summary>
    /// Описание бонуса.
    /// </summary>
    [SerializeField]
    private SpriteText bonusDescription;
    
    /// <summary>
    /// Данные.
    /// </summary>
    private BonusData data;

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name='bonusData'>
    /// Данные для инициализации.
    /// </param>
    public void Init(BonusData bonusData)
    {
        data = bonusData;
        
        // The texture, name and colour are set before the inventory listener is registered, so the
        // card is correct before the first change event.
        Singleton<GameController>.GetSingleton().SetTexture(icon, data.GetTexture());
        bonusName.Text = data.GetName();
        UpdateIconColor();
        // RequireComponent guarantees that this component exists.
        GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemsChanged);
        bonusDescription.Text = data.GetDescription();
	}

    /// <summary>
    /// Обновление цвета иконки.
    /// </summary>
    private void UpdateIconColor()
    {
        int count = Game.GetInventoryManager().GetBonusManager().GetItemCount(data.GetId());
        // Owned bonuses are drawn fully opaque, and bonuses with a count of 0 at half alpha with
        // no count text.
        if (count > 0)
        {
            icon.renderer.material.SetColor("_Color", new Color(0.5882353f, 0.5882353f, 0.5882353f, 1.0f));
        }
        else
        {
            icon.renderer.material.SetColor("_Color", new Color(0.5882353f, 0.5882353f, 0.5882353f, 0.5f));
        }
        
        if (count > 0)
        {
            bonusCount.Text = count.ToString();
        }
        else
        {
            bonusCount.Text = string.Empty;
        }
    }

    /// <summary>
    /// Обработка ивента на изменения кол-во бонусов.
    /// </summary>
    /// <param name='id'>
    /// Идентификатор бонуса.
    /// </param>
    /// <param name='count'>
    /// Кол-во.
    /// </param>
    /// <param name='type'>
    /// Тип.
    /// </param>
    private void OnInventoryItemsChanged(string id, int count, InventoryItemType type)
    {
        // Changes to other inventory item types do not affect bonus counts and are ignored.
        if (type == InventoryItemType.bonus)
        {
            UpdateIconColor();
        }
    }
    
    private void OnDestroy()
    {
        Debug.Log("OnDestroy AlchemyBonusView");
        
        icon = null;
        bonusName = null;
        bonusCount = null;
        bonusDescription = null;
    }
}
