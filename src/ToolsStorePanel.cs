/*
 * Shows the tools items in the shop. Enabling it records Tools as the opened tab. Update builds
 * the list once, on the first frame the shop reports itself visible, which is after its show
 * transition ends.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Tools Store Panel")]
public class ToolsStorePanel :
	StorePanel<ToolsStoreView, List<IStoreElementData>, IStoreElementData>
{
	public override void OnEnable() {
		base.OnEnable();
		Singleton<Shop>.GetSingleton().SetOpenedTab(OpenedTabType.Tools);
	}

    public void StoreWasShown()
    {
    }

    private void Update()
    {
        if (!initialized && Singleton<Shop>.GetSingleton().IsVisible())
        {
            initialized = true;
            Init(Singleton<Shop>.GetSingleton().GetInitData().Tools);
        }
    }
}
