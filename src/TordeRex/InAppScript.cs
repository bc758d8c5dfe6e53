/*
 * Drives Google Play in-app purchases. Awake starts the billing plugin, OnEnable and OnDisable
 * attach and detach handlers on GoogleIABManager's static events, and the two public purchase
 * methods store a reward amount and RewardType in fields before starting a purchase. When
 * purchaseSucceededEvent fires, it reads those fields to credit coins, tickets, scratchers or free
 * spins, or to retry a tournament; it also records analytics, asks for the product to be consumed
 * and syncs the profile to the server. A full-screen tintPanel is shown while a purchase is
 * pending and hidden by the result handlers. Only one pending reward is stored, so a second
 * request made before the first callback overwrites it.
 */
using UnityEngine;
using FenlaDex;
using TordeRex;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

namespace TordeRex {
    public class InAppScript : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it stays null until this object's Start has run. DontDestroyOnLoad
        /// keeps the same object across scene loads.
        /// </summary>
        public static InAppScript instance;

        /// <summary>
        /// Reward amount of the pending purchase. PurchaseButtonCheck or PurchaseOtherInApp writes
        /// it, and purchaseSucceededEvent reads it, also passing it to the analytics transaction as
        /// the revenue figure.
        /// </summary>
        int RewardValueOfInApp;
        /// <summary>
        /// Says which balance purchaseSucceededEvent credits. It is paired with RewardValueOfInApp
        /// and overwritten by each new purchase request.
        /// </summary>
        RewardType rewardTypeName;

        void Awake()
        {

            string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

            // Initialises the billing plugin once, when the object is created, before any purchase
            // request can be made.
            GoogleIAB.init(publicKey);

        }

        // Use this for initialization
        void Start()
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

            // Zero until a purchase method sets it, so a success callback with no prior request
            // adds zero.
            RewardValueOfInApp = 0;
        }


        /// <summary>
        /// Subscribes here and unsubscribes in OnDisable with the same method groups. A disabled or
        /// destroyed object is therefore not left attached to the static manager events, and
        /// re-enabling does not subscribe twice.
        /// </summary>
        void OnEnable()
        {
            // Listen to all events for illustration purposes
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        void OnDisable()
        {
            // Remove all event handlers
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }


        void billingSupportedEvent()
        {
            MyDebug.Log("billingSupportedEvent");
        }


        void billingNotSupportedEvent(string error)
        {
            MyDebug.Log("billingNotSupportedEvent: " + error);
        }


        /// <summary>
        /// Only logs the counts and contents; neither list is kept.
        /// </summary>
        void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> purchaseItems)
        {
            MyDebug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total purchaseItems: {1}", purchases.Count, purchaseItems.Count));
            Prime31.Utils.logObject(purchases);
            Prime31.Utils.logObject(purchaseItems);
        }


        void queryInventoryFailedEvent(string error)
        {
            MyDebug.Log("queryInventoryFailedEvent: " + error);
            // A failed inventory query ends the wait, so the purchase overlay is hidden.
            ObjManager.OtherRefs.tintPanel.SetActive(false);

        }

        void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {
            MyDebug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        }

        void purchaseSucceededEvent(GooglePurchase purchase)
        {
            // Copies the pending reward amount before anything else runs; the copy is the revenue
            // value sent with the transaction event.
            int amountSpend = RewardValueOfInApp;

            UnityAnalytics.Transaction(/*productId*/ purchase.productId, /*revenue=*/ (decimal)amountSpend, /*currency=*/ Defined.CountryCode, /*receipt*/ purchase.purchaseToken, /*signature*/ purchase.signature);


            UnityAnalytics.CustomEvent("InApp", new Dictionary<string, object>
                                     {
                                     {"Level",  ProfileManager.Level},
                                     {"Coins",  ProfileManager.TotalCoins },
                                     {"Tickets",  ProfileManager.TotalTickets },
                                     {"Powerups",  ProfileManager.TotalPowerPlaysLeft },

                                 }
                                 );

            // Consumption is requested before the reward branch, so even an unrecognised
            // RewardType below still consumes the product. The consume callbacks hide the overlay
            // again.
            GoogleIAB.consumeProduct(purchase.productId); // Use this to enable single time purchase


            // Each branch adds RewardValueOfInApp to one balance and writes the new total to
            // PlayerSession. For example, a 500-coin reward on a balance of 1200 leaves both
            // TotalCoins and the stored coins at 1700.
            if (rewardTypeName == RewardType.Coin)
            {
                ProfileManager.TotalCoins += RewardValueOfInApp;
                PlayerSession.setCoins(ProfileManager.TotalCoins);
            }

            else if (rewardTypeName == RewardType.Ticket)
            {
                ProfileManager.TotalTickets += RewardValueOfInApp;
                PlayerSession.setBingoTickets(ProfileManager.TotalTickets);
            }
            else if (rewardTypeName == RewardType.Scratcher)
            {
                ScratchCardController.instance.ScratcherCount += RewardValueOfInApp;
                // The label copy is kept as text by appending string.Empty to the new count.
                ObjManager.FreeScratcherCount = ScratchCardController.instance.ScratcherCount + string.Empty;
                PlayerSession.setScratcherCount(ScratchCardController.instance.ScratcherCount);
                ObjManager.IsScratchCardDisable = false;
                ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.ScratchAll;

                UnityAnalytics.CustomEvent("MiniGameInApp", new Dictionary<string, object>
                                     {
                                     {"WheelSpin",  5}
                                 }
                                 );
            }
            else if (rewardTypeName == RewardType.FreeSpin)
            {
                WheelSpin.FreeSpinCounts += RewardValueOfInApp;
                ObjManager.FreeSpinCount = WheelSpin.FreeSpinCounts + string.Empty;
                PlayerSession.setWheelSpinCount(WheelSpin.FreeSpinCounts);
                ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.SpinIt;

                UnityAnalytics.CustomEvent("MiniGameInApp", new Dictionary<string, object>
                                     {
                                     {"ScratchCard",  3}
                                 }
                                 );
            }

            else if (rewardTypeName == RewardType.RetryTournament)
            {
                // A tournament retry adds no balance; it asks the server to retry rounds for the
                // current theme number instead.
                new BingoServerProfile().RetryTournamentRounds(Defined.currentThemeNumber);


                UnityAnalytics.CustomEvent("LeaderBoardInApp", new Dictionary<string, object>
                                     {
                                     {"RoomName",  Defined.roomname}
                                 }
                                 );
            }
            else
            {
                // For an unknown reward type the overlay is hidden and the method returns,
                // skipping the profile sync and the Spender achievement.
                Debug.LogWarning("Wrong RewardType...");
                ObjManager.OtherRefs.tintPanel.SetActive(false);
                return;
            }

            // Runs only after a recognised reward was applied. It pushes the updated balances to
            // the server, then the overlay is hidden and the Spender achievement is marked.
            LoadFile.instance.SendUserProfiledata();
            ObjManager.OtherRefs.tintPanel.SetActive(false);
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Spender);

        }


        void purchaseFailedEvent(string error, int response)
        {
            Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
            ObjManager.OtherRefs.tintPanel.SetActive(false);
            // The overlay is cleared first, then a native alert asks the player to try again.
            EtceteraAndroid.showAlert("Bingo Live", "Purchase failed. Please try again", "OK");
        }

        void consumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            ObjManager.OtherRefs.tintPanel.SetActive(false);
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }


        void consumePurchaseFailedEvent(string error)
        {
            ObjManager.OtherRefs.tintPanel.SetActive(false);
            Debug.Log("consumePurchaseFailedEvent: " + error);
        }

        //===============================================

        public void PurchaseButtonCheck(int inApp_ID_Index, int value, RewardType rewardType)
        {
            NGUIDebug.Log("Inside PurchaseButtonCheck");

            // In the editor the method returns before any state change or billing call.
            if (Application.isEditor)
            {
                return;
            }

            // The reward is stored before the index check, so an out-of-range index still
            // overwrites the pending reward fields.
            RewardValueOfInApp = value;
            rewardTypeName = rewardType;

            // The index must fall inside GameConstants.Purchase_Id. For example, with 6 ids, index
            // 6 goes to the else branch, which only hides the overlay and logs.
            if (GameConstants.Purchase_Id != null && inApp_ID_Index < GameConstants.Purchase_Id.Length)
            {
                NGUIDebug.Log("Purchasing with ID : " + inApp_ID_Index + " || id name : " + GameConstants.Purchase_Id[inApp_ID_Index].ToString());
                ObjManager.OtherRefs.tintPanel.SetActive(true);
                // The overlay stays visible until one of the purchase callbacks hides it.
                GoogleIAB.purchaseProduct(GameConstants.Purchase_Id[inApp_ID_Index]);


            }
            else
            {
                ObjManager.OtherRefs.tintPanel.SetActive(false);
                NGUIDebug.Log("________________________inApp_ID_Index : " + inApp_ID_Index + " in server data index_________________");
            }
        }
        public void PurchaseOtherInApp(string purchaseId, int value, RewardType rewardType)
        {
            NGUIDebug.Log("Purchasing with ID : " + purchaseId);
            if (Application.isEditor)
            {
                return;
            }
            // A null or empty id does nothing at all: the reward fields and the overlay keep their
            // state. PurchaseButtonCheck, by contrast, stores the reward first.
            if (!string.IsNullOrEmpty(purchaseId))
            {
                NGUIDebug.Log("purchaseId : " + purchaseId);
                ObjManager.OtherRefs.tintPanel.SetActive(true);
                rewardTypeName = rewardType;
                RewardValueOfInApp = value;
                GoogleIAB.purchaseProduct(purchaseId);
            }
        }
    }
}
