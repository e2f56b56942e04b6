/*
 * Plain snapshot of game state values carried by state-changed messages; GameState.GetStateParam
 * fills every property except LastSearchRoomId.
 */
using System;
using Veltafen.DataResources;

public class GameStateParam
{
    public GameMode GameMode { get; set; }

    public LocationType LocationType { get; set; }

    public DateTime PlayersUpdateTime { get; set; }

    public int LastSearchRoomId { get; set; }

    public SearchResultStatus SearchStatus { get; set; }

    public int SearchCounter { get; set; }

    public int Chapter { get; set; }

    public int PrevRoom { get; set; }
}
