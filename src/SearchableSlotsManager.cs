using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works over a fixed array of slots. Slots are never added or removed, only filled and emptied.
/// </summary>
public class SearchableSlotsManager
{
    // Фиксированный список слотов с их расположением, т.е. слоты определенны для данного списка
    SearchableTextSlot[] slots;
    // Необходимо использовать не List<>, а T[], чтобы можно было инициализировать из Unity (уже не стал переделывать этот контейнер)

    public SearchableSlotsManager(SearchableTextSlot[] slots)
    {
        this.slots = slots;
    }

    /// <summary>
    /// Returns the first empty slot in array order, or null when every slot is filled.
    /// </summary>
    public SearchableTextSlot FindEmptySlot()
    {
        foreach (var slot in slots)
        {
            if (slot.GetState() == SearchableTextSlot.State.Empty)
                return slot;
        }
        return null;
    }

    /// <summary>
    /// Returns the first slot whose text id equals elementId, or null.
    /// </summary>
    public SearchableTextSlot FindSlot(string elementId)
    {
        foreach (var slot in slots)
        {
            if (slot.GetTextId() == elementId)
                return slot;
        }
        return null;
    }

    // Удалить заполненный слот 'elementId' с этим элемеентом
    public void DeleteText(string elementId)
    {
        var slot = FindSlot(elementId);
        if (slot != null)
            slot.DestroyText();
        else
            Debug.LogError("not founded slot with id: " + elementId);
    }

    // Создать слот 
    public void CreateText(string elementId)
    {
        // Находим пустой слот!
        var slot = FindEmptySlot();
        // When every slot is filled, the activated element gets no text.
        if (slot != null)
            slot.CreateText(elementId);
    }

}
