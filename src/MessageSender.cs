/*
 * Turns each game or server event into a call on every handler component of the event's type that
 * the scene search finds. Each public method wraps its arguments in a lambda and hands it to Send.
 * Send walks the handlers it found in turn, so delivery is synchronous and finishes before the
 * method returns. Server answers are split here into a success callback or a failure callback, so
 * handlers never test the result themselves. The test differs per message: a null payload, a
 * status of -1, a status of 1, or a non-negative wall id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.Data;
using Veltafen.Network;
using Veltafen.PlayerAPI;
using Veltafen.Quests;

/// <summary>
/// Carries the game's events to every live handler component of their kind; a handler passes the
/// event on to the action its owner registered.
/// </summary>
public static class MessageSender
{
	/// <summary>
	/// Runs call once for each handler found at the moment of sending. If a call throws, the
	/// foreach stops, the handlers after it receive nothing, and the exception reaches whoever sent
	/// the event.
	/// </summary>
	private static void Send<T>(Action<T> call)
	{
		// T is unconstrained, so any type the scene search accepts can be a message type. When no
		// handler is found, the loop body never runs and the event is dropped without notice.
		foreach (T handler in SceneUtils.FindObjectsOfType<T>())
		{
			call(handler);
		}
	}

	public static void SendOnTapMessage(Vector3 position)
	{
		// The lambda captures the tap position, so every handler receives the same Vector3 value.
		Send<InputHandler>(h => h.OnTap(position));
	}

	public static void SendPlayerStatsChangedMessage(PlayerStatsParam param)
	{
		Send<PlayerStatsChangedHandler>(h => h.OnPlayerStatsChanged(param));
	}

	public static void SendInventoryItemChangedCountMessage(string id, int count, InventoryItemType type)
	{
		Send<PlayerInventoryItemsChangedCount>(h => h.OnInventoryItemChangedCount(id, count, type));
	}

	public static void SendPlayerCollectionElementAddedMessage(string elementId, int count)
	{
		Send<PlayerCollectionElementAddedHandler>(h => h.OnPlayerCollectionElementAdded(elementId, count));
	}

	public static void SendPlayerCollectionElementCountChangedMessage(string elementId, int count)
	{
		Send<PlayerCollectionElementCountChangedHandler>(h => h.OnPlayerCollectionElementChangedCount(elementId, count));
	}

	public static void SendPlayerCollectionChangedMessage(string collectionId, int count)
	{
		Send<PlayerCollectionChangedHandler>(h => h.OnCollectionCountChangedHandler(collectionId, count));
	}

	public static void SendStorySetWasChargedMessage(string setId)
	{
		Send<StorySetWasChargedHandler>(h => h.OnStorySetWasCharged(setId));
	}

	public static void SendLocationModeChangedMessage(int locationId, int locationMode)
	{
		Send<LocationModeHandler>(h => h.OnLocationModeChanged(locationId, locationMode));
	}

	public static void SendRoomStateChangedMessage(int locationId, bool isOpened)
	{
		Send<RoomStateChangedHandler>(h => h.OnRoomStateChanged(locationId, isOpened));
	}

	public static void SendGameStateChangedMessage(GameStateParam param)
	{
		Send<GameStateChangedHandler>(h => h.OnGameStateChanged(param));
	}

	public static void SendGameModeChangedMessage(GameMode newMode, GameMode oldMode)
	{
		// Arguments are passed in the order given: the new mode first, then the old one.
		Send<GameModeChangedHandler>(h => h.OnGameModeChanged(newMode, oldMode));
	}

	public static void SendRoomWillBeChangedHandler(int current, int target)
	{
		Send<RoomWillBeChangedHandler>(h => h.OnRoomWillBeChanged(current, target));
	}

	public static void SendSearchTimerCompletedMessage(float duration)
	{
		Send<SearchTimerCompletedHandler>(h => h.OnTimerCompleted(duration));
	}

	public static void SendSearchableActivateMessage(string elementId)
	{
		Send<SearchableActivateHandler>(h => h.OnActivate(elementId));
	}

	public static void SendSearchableTakeMessage(string elementId)
	{
		Send<SearchableTakeHandler>(h => h.OnTake(elementId));
	}

	public static void SendKilledEnemyMessage(string enemyId)
	{
		Send<EnemyKilledHandler>(h => h.OnEnemyKilled(enemyId));
	}

	public static void SendAchievmentRankChangedMessage(string achievmentId, int oldRank, int newRank)
	{
		Send<AchievmentRankChangedHandler>(h => h.OnAchievmentRankChanged(achievmentId, oldRank, newRank));
	}

	public static void SendQuestStartedMessage(Quest quest)
	{
		Send<QuestStartedHandler>(h => h.OnQuestStarted(quest));
	}

	public static void SendQuestCompletedMessage(Quest quest)
	{
		Send<QuestCompletedHandler>(h => h.OnQuestCompleted(quest));
	}

	public static void SendQuestStageChangedMessage(Quest quest)
	{
		Send<QuestStageChangedHandler>(h => h.OnQuestStageChanged(quest));
	}

	public static void SendQuestResettedMessage(Quest quest)
	{
		Send<QuestResettedHandler>(h => h.OnQuestResetted(quest));
	}

	public static void SendQuestAcceptedStateChanged(Quest quest)
	{
		Send<QuestAcceptedStateChangedHandler>(h => h.OnAccepetedQuestStateChanged(quest));
	}

	/// <summary>
	/// Status 1 is a written user; any other status is the error code.
	/// </summary>
	public static void SendPlayerWrittenMessage(int status)
	{
		// Unlike the server answers below, success here is status 1, not -1. Any other value, -1
		// included, goes to the failure callback with the status as its code.
		Send<PlayerWrittenHandler>(h => { if (status == 1) h.OnUserWritten(); else h.OnUserWritenFail(status); });
	}

	public static void SendCompletedHandlerSettedMessage(long wallId, long entryId)
	{
		Send<RequestCompletedStatusSettedHandler>(h => h.OnCompletedStatusSetted(wallId, entryId));
	}

	// The game server's answers. An answer with no data (or a status other than -1, which is no
	// error) is the failure, and the number beside it is the error code.
	public static void SendRandomUsersReceivedMessage(List<UserData> users)
	{
		Send<RandomUsersReceivedHandler>(h =>
		{
			// Only a null list is a failure; an empty list still counts as success and reaches
			// OnRandomUsersReceived.
			if (users != null)
				h.OnRandomUsersReceived(users);
			else
				h.OnRandomUsersReceivedFail();
		});
	}

	public static void SendWallReceivedMessage(Wall wall)
	{
		Send<WallReceivedHandler>(h =>
		{
			if (wall != null)
				h.OnWallReceivedSuccess(wall);
			else
				h.OnWallReceivedFailed();
		});
	}

	public static void SendWallEntryAddedMessage(IWallEntry entry)
	{
		Send<WallEntryAddedHandler>(h =>
		{
			if (entry != null)
				h.OnWallEntryAdded(entry);
			else
				h.OnWallEntryAddedFail();
		});
	}

	public static void SendWallEntryDeletedMessage(long wallId, long messageId)
	{
		Send<WallEntryDeletedHandler>(h =>
		{
			// Here the wall id carries the outcome. Zero and above is success, so a deletion on
			// wall 0 succeeds; any negative id is a failure, and messageId is not passed on.
			if (wallId >= 0)
				h.OnWallEntryDeleted(wallId, messageId);
			else
				h.OnWallEntryDeletedFail();
		});
	}

	public static void SendFriendAddedCodeMessage(UserData friend, int error)
	{
		Send<FriendCodeAddedHandler>(h =>
		{
			// The error code is used only when friend is null; when a friend is present, the code
			// is ignored whatever its value.
			if (friend != null)
				h.OnFriendAdded(friend);
			else
				h.OnError(error);
		});
	}

	public static void RequestSendedMessage(RequestSendedHandler.RequestData data, int error)
	{
		Send<RequestSendedHandler>(h =>
		{
			// As with the gifts and news below, a non-null payload is success, and error matters
			// only on the failure path.
			if (data != null)
				h.OnRequestSended(data);
			else
				h.OnRequestSendedFail(error);
		});
	}

	public static void SendGiftSendedMessage(GiftSendedHandler.MessageData data, int error)
	{
		Send<GiftSendedHandler>(h =>
		{
			if (data != null)
				h.OnGiftSended(data);
			else
				h.OnGiftSendedFail(error);
		});
	}

	public static void SendGiftsReceivedMessage(List<GiftData> gifts, int error)
	{
		Send<GiftsReceivedHandler>(h =>
		{
			if (gifts != null)
				h.OnGiftsReceived(gifts);
			else
				h.OnGiftsReceivedFailed(error);
		});
	}

	public static void SendGiftTakenMessage(GiftData gift, int status)
	{
		Send<TakeGiftHandler>(h =>
		{
			// Success depends on status alone, so a null gift with status -1 still goes to
			// OnGiftTaken.
			if (status == -1)
				h.OnGiftTaken(gift);
			else
				h.OnGiftTakenFail(status);
		});
	}

	public static void SendTakeAllGiftsMessage(int status)
	{
		Send<TakeAllGiftsHandler>(h =>
		{
			if (status == -1)
				h.OnAllGiftsTaken();
			else
				h.OnAllGiftsTakeFail(status);
		});
	}

	public static void SendRecordWrittenMessage(int status)
	{
		Send<RecordWrittenHandler>(h =>
		{
			if (status == -1)
				h.OnRecordWritten();
			else
				h.OnRecordWrittenFail(status);
		});
	}

	public static void SendNewsReceivedMessage(List<NewsData> news, int error)
	{
		Send<NewsReceivedHandler>(h =>
		{
			if (news != null)
				h.OnNewsReceived(news);
			else
				h.OnNewsReceivedFail(error);
		});
	}

	/// <summary>
	/// Error -1 means the server answered, with exist telling whether the user exists.
	/// </summary>
	public static void SendExistUserMessage(long userId, int exist, int error)
	{
		Send<ExistUserHandler>(h =>
		{
			// The exist value reaches handlers only on success. On an error, only the code is
			// passed and userId is dropped.
			if (error == -1)
				h.OnExistUser(userId, exist);
			else
				h.OnExistUserRequestError(error);
		});
	}
}
