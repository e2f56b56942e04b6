/*
 * Spawns a circles effect prefab at the given centre on the named layer, hands it the init data
 * and starts emission at once.
 */
using UnityEngine;

public class CirclesEffectManager  {

	public void Emit(string layerName, CirclesEffect.InitData data) {
		GameObject particles = (GameObject) MonoBehaviour.Instantiate(PrefabsHolder.GetCirclesEffectPrefab(), data.Center, Quaternion.identity);
		particles.layer = LayerMask.NameToLayer(layerName);
		particles.transform.position = data.Center;
		particles.GetComponent<CirclesEffect>().Init(data);
		particles.GetComponent<CirclesEffect>().Emit();
	}
}
