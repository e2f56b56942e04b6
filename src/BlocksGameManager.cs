/*
 * UI panel that starts the minigame: it clears the field, picks a random layout and creates one
 * Block per entry from its stored rows and columns. Create instantiates, initialises and shows the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
public class BlocksGameManager : BasePanel<object> {
	[SerializeField] 
	BlocksField blockField;

	public override string GetPanelName() {
		return "BLOCKS_MINIGAME_PANEL";
	}

	public override void Init(object initData) {
		base.Init(initData);

		// Cells must exist before CreateBlock, since adding a block refreshes them.
		blockField.Init();
		FieldData fd = Res.GetBlockResourceManager().GetRandomField();
		foreach (BlockResourceData data in fd.GetBlocks()) {
			MatrixIndex[] indices = new MatrixIndex[data.GetIndices().Count];
			List<BlockIndexData> indicesData = data.GetIndices();
			for (int i = 0; i < indices.Length; i++) {
				indices[i] = new MatrixIndex() { 
					Row = indicesData[i].GetRow(), 
					Column = indicesData[i].GetColumn() 
				};
			}
			Block.CreateBlock(data.GetOrientation(), indices,data.IsRed() );
		}
	}

	public static void Create() {
		GameObject uiObject = ObjectUtils.CreateGameObject(PrefabsHolder.GetBlocksPanelPrefab(), 0, 120, -30);

		uiObject.GetComponent<BlocksGameManager>().Init(null);
		uiObject.GetComponent<BlocksGameManager>().Show(null);
	}

	public static void FinishGame() {

	}

}
