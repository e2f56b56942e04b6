/*
 * Generic bank panel that hands one product to each slot in its inspector-assigned array and
 * clears them on ResetView.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

public class BankPanel : MonoBehaviour, IGameObject, IDataView<List<IBankProductData>>
{
    public Controls controls;

    [System.Serializable]
    public class Controls : IViewControls<List<IBankProductData>>
    {
        private List<IBankProductData> data;
        private IGameObject parent;

        public BankSlot[] slots;

        public void Init(List<IBankProductData> data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // Slots are matched to products by index, so data needs at least slots.Length entries;
            // products beyond the last slot are not shown.
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i].Init(data[i]);
            }
        }

        public void Reset()
        {
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i].ResetView();
            }
        }
    }

    public void Init(List<IBankProductData> data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
