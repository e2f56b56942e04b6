/*
 * Spawns a jumping exclamation marker over map rooms. CreateForQuests asks QuestUtils for the room
 * ids linked to quest search conditions. It finds the MapRoomPosition for each id in the scene and
 * creates a marker at that position. An OnGUI button triggers the same pass by hand.
 */
using UnityEngine;

public class Exclamation : MonoBehaviour
{
    private static GameObject prefab;
    public static GameObject GetPrefab()
    {
        Utils.LoadPrefab(ref prefab,"Prefabs/Exclamation");

        return prefab;
    }

    public static void Create(Vector3 pos)
    {
        // The marker goes on the "Pinch" layer and is animated by a JumpPercentAnimatable added at
        // runtime.
        GameObject exclamation = (GameObject)Instantiate(GetPrefab());
        exclamation.layer = LayerMask.NameToLayer("Pinch");
        exclamation.transform.position = pos;
        exclamation.AddComponent<JumpPercentAnimatable>().Animate(200, 1.5f, new float[] {0f, 100, 40, 30, 30, 10, 0 }, new float[] { 0f, 50, 80, 85, 80, 95, 100 });
    }

    public static void CreateForQuests()
    {
        foreach (int roomId in Veltafen.Quests.QuestUtils.GetRoomIdsForQuestWithLastSearchRoomIdConditions())
        {
            MapRoomPosition roomPosition = GetMapRoomPosition(roomId);

            if (roomPosition)
            {
                Exclamation.Create(roomPosition.transform.position);
            }
        }
    }

    /// <summary>
    /// Scans every MapRoomPosition in the scene for each lookup and returns the first whose room id
    /// matches, or null. A room with no map position gets no marker.
    /// </summary>
    private static MapRoomPosition GetMapRoomPosition(int roomId)
    {
        MapRoomPosition[] roomPositions = SceneUtils.FindObjectsOfType<MapRoomPosition>();

        foreach (MapRoomPosition rp in roomPositions)
        {
            if (rp.GetRoomId() == roomId)
            {
                return rp;
            }
        }

        return null;
    }

    /// <summary>
    /// Draws a button labelled "excl" at (220, 10, 100x30); each click runs CreateForQuests again
    /// and adds another set of markers.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(220, 10, 100, 30), "excl"))
        {
            Exclamation.CreateForQuests();
        }
    }
}
