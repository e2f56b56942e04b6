/*
 * Forwards hide and show requests to the required SpriteBase, and exposes a location ID set in the
 * Inspector.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteBase))]
[AddComponentMenu("Game/Map/Plank")]
public class MapPlank : MonoBehaviour {

   /// <summary>
   /// Only serialization assigns this; nothing in the class changes it.
   /// </summary>
   [SerializeField] private int locationId;

   public void Hide() {
      GetComponent<SpriteBase>().Hide(true);
   }

   public void Show() {
      GetComponent<SpriteBase>().Hide(false);
   }

   public int GetLocationId() {
      return locationId;
   }
   
}
