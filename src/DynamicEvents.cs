/*
 * Click and animation-event handlers attached to individual UI rows and animated objects. Most
 * handlers find their row either by parsing a number out of a GameObject name or by searching a
 * DynamicObjs list for the entry whose tab is this GameObject. They then use that same index into
 * a Defined friend list, so the two lists must stay in matching order. Gift handlers send a server
 * action, then DeleteTab removes the row from both lists and from the scene. The remaining methods
 * forward button and animation callbacks to ObjAnimator, RewardAnimator and ScreenHandler.
 */
using UnityEngine;
using System;
using FenlaDex;
using TordeRex;
using Extension;

public class DynamicEvents : MonoBehaviour
{
    /// <summary>
    /// True means a removal is a plain deny and DeleteTab reports it to the server; SendGift and
    /// AcceptGift clear it so their own server action is not followed by a DELETE.
    /// </summary>
    public bool isTabDeny = true;

    public void JoinFriend(UILabel label)                   // Friend's Roomview
    {
        // Returns silently when this GameObject is not a row in DynamicObjs.friends.
        int index = (DynamicObjs.friends.FindIndex(t => t.tab == gameObject));

        if (index == -1)
        {
            return;
        }

        // The room name is the text starting three characters after the first "in" in the friend's
        // roomName, the same split AddFriend uses for the status label.
        string roomName = Defined.ProfileFriendList._facebook_friends[index].roomName.Substring(Defined.ProfileFriendList._facebook_friends[index].roomName.IndexOf("in") + 3);

        // A locked room shows the notice dialog instead of moving to the room.
        if (ObjManager.LockedRoomsList.Contains(roomName))
        {
            UnableToJoinFriend(roomName);
            return;
        }

        // The column number is read from the parent's name after its first six characters, so that
        // suffix must parse as an int.
        int columnIndex = int.Parse(label.transform.parent.name.Substring(6));

        // Position in texNames picks the room kind: 0 to 14 normal, 15 to 22 special, and anything
        // else, including -1 for a name not found, tournament.
        int roomIndex = PuzzleManager.instance.texNames.FindIndex(t => t == roomName);

        if (roomIndex >= 0 && roomIndex < 15)
        {
            Defined._gameroom = GAMEROOM.NORMAL_ROOM;
        }
        else if (roomIndex >= 0 && roomIndex < 23)
        {
            Defined._gameroom = GAMEROOM.SPECIAL_ROOM;
        }
        else
        {
            Defined._gameroom = GAMEROOM.TOURNAMENT_ROOM;
        }

        ThemeRotator.instance.CenterOnClick(roomName, columnIndex);
    }

    public void UnableToJoinFriend(string roomName)
    {
        // The dialog is opened first and its message label is written afterwards.
        ScreenHandler.instance.OpenDialogOnClick(ObjManager.NoticeList.RoomLocked);

        ObjManager.NoticeList.lbl_roomLockedMsg.text = "The \"" + roomName + "\" is locked.";
    }

    public void OpenFriendProfile()                         // Friend's FriendCircle
    {
        // The number after the first six characters of this object's name is both the profileIndex
        // and the index into the friend list.
        int id = int.Parse(gameObject.name.Substring(6));
        ScreenHandler.instance.profileIndex = id;
        // The tint panel is shown before the profile request is sent.
        ObjManager.OtherRefs.tintPanel.SetActive(true);

        GiftProfile friend = Defined.ProfileFriendList._facebook_friends[id];

        new BingoServerProfile().GetFriendsProfile(friend.userLoginToken);
    }

    public void AskCoins(UILabel label)
    {
        // The row index comes from this object's name after its first three characters; the guard
        // below only checks that the list is non-empty, so the index must still be within it. The
        // label's text is the amount asked for.
        int index = int.Parse(gameObject.name.Substring(3));

        if (Defined.ProfileFriendList._facebook_friends.Count > 0)
        {
            string userLoginToken = Defined.ProfileFriendList._facebook_friends[index].userLoginToken;

            Defined.ProfileFriendList._facebook_friends[index].ServerAction(REQUESTACTION.ASK, userLoginToken, GIFTTYPE.coins, int.Parse(label.text), index);
            // Shows loading and hides the buttons; DisableAskTab is what later hides loading again
            // and shows the countdown.
            DynamicObjs.askTabs[index].loading.SetActive(true);
            DynamicObjs.askTabs[index].btns.SetActive(false);
        }
        else MyDebug.Log("Nothing to Send");
    }

    /// <summary>
    /// Same flow as AskCoins, asking for tickets.
    /// </summary>
    public void AskTickets(UILabel label)
    {
        int index = int.Parse(gameObject.name.Substring(3));

        if (Defined.ProfileFriendList._facebook_friends.Count > 0)
        {
            string userLoginToken = Defined.ProfileFriendList._facebook_friends[index].userLoginToken;

            Defined.ProfileFriendList._facebook_friends[index].ServerAction(REQUESTACTION.ASK, userLoginToken, GIFTTYPE.tickets, int.Parse(label.text), index);

            DynamicObjs.askTabs[index].loading.SetActive(true);
            DynamicObjs.askTabs[index].btns.SetActive(false);
        }
        else MyDebug.Log("Nothing to Send");
    }

    /// <summary>
    /// Same flow as AskCoins, asking for power-ups.
    /// </summary>
    public void AskPowerUps(UILabel label)
    {
        int index = int.Parse(gameObject.name.Substring(3));

        if (Defined.ProfileFriendList._facebook_friends.Count > 0)
        {
            string userLoginToken = Defined.ProfileFriendList._facebook_friends[index].userLoginToken;

            Defined.ProfileFriendList._facebook_friends[index].ServerAction(REQUESTACTION.ASK, userLoginToken, GIFTTYPE.powerups, int.Parse(label.text), index);

            DynamicObjs.askTabs[index].loading.SetActive(true);
            DynamicObjs.askTabs[index].btns.SetActive(false);
        }
        else MyDebug.Log("Nothing to Send");
    }

    public void SendGift(UILabel label)
    {
        // Cleared so DeleteTab below does not also send a DELETE for this request.
        isTabDeny = false;

        GIFTTYPE type;

        // "Tickets" is checked first, then "Coins"; when neither is found the gift is taken as
        // powerups.
        int indexString = label.text.IndexOf("Tickets");

        if (indexString == -1)
        {
            indexString = label.text.IndexOf("Coins");

            if (indexString == -1)
            {
                indexString = label.text.IndexOf("Powerups");
                type = GIFTTYPE.powerups;
            }
            else type = GIFTTYPE.coins;
        }
        else type = GIFTTYPE.tickets;

        // For the text AddRequestTab writes, the amount starts at character 18, right after "has
        // asked you for ", and ends one space before the title: "has asked you for 5 Tickets" has
        // "Tickets" at 20, giving Substring(18, 1) = "5".
        int value = int.Parse(label.text.Substring(18, indexString - 19));

        // The request row and the RequestGiftList entry share this index.
        int index = DynamicObjs.requestTabs.FindIndex(t => t.tab == gameObject);

        if (Defined.RequestGiftList._facebook_friends.Count > 0)
        {
            string userLoginToken = Defined.RequestGiftList._facebook_friends[index].userLoginToken;

            Defined.RequestGiftList._facebook_friends[index].ServerAction(REQUESTACTION.SEND, userLoginToken, type, value, 0);
        }
        else MyDebug.Log("Nothing to Send");

        // Runs even when nothing was sent, so the row is removed either way.
        DeleteTab();

        ObjManager.GiftMenuRefs.requestGrid.Reposition();
        AudioManager.instance.PlaySFX(SFXType.GiftSend);
    }

    public void AcceptGift()
    {
        isTabDeny = false;

        // The received row and the ReceivedGiftList entry share this index.
        int index = DynamicObjs.receivedTabs.FindIndex(t => t.tab == gameObject);
        if (Defined.ReceivedGiftList._facebook_friends.Count > 0)
        {
            string id = Defined.ReceivedGiftList._facebook_friends[index].id.ToString();

            Defined.ReceivedGiftList._facebook_friends[index].ServerAction(REQUESTACTION.ACCEPT, id, GIFTTYPE.none, 0, 0);

            // The matching accepted-list entry, if any, is flagged isDeleted rather than removed.
            BingoServerProfile.AcceptedListType accepted = Defined.bingoServerProfile.acceptedtablist.Find(t => t.id.ToString() == id);
            if (accepted != null)
                accepted.isDeleted = true;
        }
        else
        {
            MyDebug.Log("Nothing to Accept ###############################");
        }

        DeleteTab();

        ObjManager.GiftMenuRefs.receivedGrid.Reposition();
        AudioManager.instance.PlaySFX(SFXType.GiftReceive);
    }

    public void DeleteTab()
    {
        // The object name picks the list: a name containing "received" uses the received lists,
        // else one containing "request" uses the request lists; a name with neither only resets
        // the flag.
        int index = gameObject.name.IndexOf("received");

        if (index != -1)
        {
            index = DynamicObjs.receivedTabs.FindIndex(t => t.tab == gameObject);

            // The row is removed before the friend entry is read at the same index, so both lists
            // must be in the same order for this to address the same friend.
            DynamicObjs.receivedTabs.RemoveAt(index);
            DynamicObjs.receivedTabCount--;

            Destroy(gameObject);

            ObjectRefs.instance.giftMenuRefs.receivedGrid.Reposition();

            string id = Defined.ReceivedGiftList._facebook_friends[index].id.ToString();

            // Only a plain deny reports the deletion; after SendGift or AcceptGift the flag is
            // false here.
            if (isTabDeny)
                Defined.ReceivedGiftList._facebook_friends[index].ServerAction(REQUESTACTION.DELETE, id, GIFTTYPE.none, 0, 0);

            Defined.ReceivedGiftList._facebook_friends.RemoveAt(index);
        }
        else
        {
            index = gameObject.name.IndexOf("request");

            if (index != -1)
            {
                index = DynamicObjs.requestTabs.FindIndex(t => t.tab == gameObject);

                DynamicObjs.requestTabs.RemoveAt(index);
                DynamicObjs.requestTabCount--;

                Destroy(gameObject);

                ObjectRefs.instance.giftMenuRefs.requestGrid.Reposition();

                string id = Defined.RequestGiftList._facebook_friends[index].id.ToString();

                if (isTabDeny)
                    Defined.RequestGiftList._facebook_friends[index].ServerAction(REQUESTACTION.DELETE, id, GIFTTYPE.none, 0, 0);

                Defined.RequestGiftList._facebook_friends.RemoveAt(index);
            }
        }
        // Restored so that a later call on this component counts as a deny again.
        isTabDeny = true;
    }

    public void PauseAnimation()
    {
        // Forces a garbage collection and unloads unused assets before marking the animation
        // paused and running the pause event, if one is set.
        GC.Collect();
        Resources.UnloadUnusedAssets();

        ScreenHandler.instance.IsAnimPaused = true;
        if (ObjAnimator.instance.miscellaneousAnim.eventOnPause != null)
            ObjAnimator.instance.miscellaneousAnim.eventOnPause.Execute();
    }

    public void EndAnimation()
    {
        // State is reset and this object hidden before unpausing and running the completion event.
        ObjAnimator.instance.miscellaneousAnim.miscellaneousAnimState = MiscellaneousAnimState.None;
        gameObject.SetActive(false);

        ScreenHandler.instance.IsAnimPaused = false;
        if (ObjAnimator.instance.miscellaneousAnim.eventOnComplete != null)
            ObjAnimator.instance.miscellaneousAnim.eventOnComplete.Execute();

        // Called last, after the completion event has run.
        ScreenHandler.instance.TransitionCompleted();
    }

    public void CollectAchievement()
    {
        // FindIndex gives -1 when this object is not in the achievements list, and that value is
        // passed on unchanged.
        AchievementManager.instance.SetAchievementAsCollected(DynamicObjs.achievements.FindIndex(t => t.tab == gameObject));
    }

    /// <summary>
    /// This and the two handlers below forward to ObjAnimator only when its instance exists, so
    /// button events do nothing before it is set.
    /// </summary>
    public void BtnPress(GameObject go)
    {
        if (ObjAnimator.instance != null)
            ObjAnimator.instance.BtnPress(go);
    }

    public void BtnRelease(GameObject go)
    {
        if (ObjAnimator.instance != null)
            ObjAnimator.instance.BtnRelease(go);
    }

    public void BtnClick(GameObject go)
    {
        if (ObjAnimator.instance != null)
            ObjAnimator.instance.BtnClick(go);
    }

    /// <summary>
    /// Forwards to RewardAnimator.
    /// </summary>
    public void OnChestOpened()
    {
        RewardAnimator.instance.OnChestOpened();
    }

    /// <summary>
    /// Hides the chest-open object.
    /// </summary>
    public void EnableChestAnim()
    {
        ObjManager.GameRewardMenuRefs.chestOpen.SetActive(false);
    }
}
