/*
 * Two small event publishers share the SendMessageServer argument type. MessageEvent turns a bug
 * type and exception text into an event. Once RegisterEvent has run, its own handler reports them
 * through BingoServerProfile.ReportClientBug. URLLink turns a string key into an event whose
 * handler opens a matching link or starts the help contact flow. Raising either event before
 * RegisterEvent does nothing, because both raise methods skip a null delegate.
 */
using UnityEngine;
using System;

namespace TordeRex {
		public class SendMessageServer : EventArgs
		{
				private string _bgtype;
				private string _exp;
				private string Msg;

				public SendMessageServer(string bgtype, string exp ) {
						_bgtype = bgtype;
						_exp = exp;
				}

				/// <summary>
				/// Fills only Message, leaving BugType and Exception null; URLLink uses this form,
				/// and MessageEvent uses the two-argument one.
				/// </summary>
				public SendMessageServer(string msg)
				{
						Msg=msg;
				}

				public string BugType
				{
						set{ _bgtype = value;}
						get{ return _bgtype;}
				}

				public string Exception
				{
						set{ _exp = value;}
						get{ return _exp;}
				}

				/// <summary>
				/// Read-only; it stays null unless the single-string constructor was used.
				/// </summary>
				public string Message
				{
						get{ return Msg;}
				}
		}

		public class MessageEvent
		{
				public event EventHandler<SendMessageServer> MsgEvent;

				public MessageEvent ()
				{
						
				}

				public void SendMessage(string msg, string ExceptionMsg)
				{
						// msg becomes BugType and ExceptionMsg becomes Exception on the event
						// argument.
						OnSendServerMessage (new SendMessageServer (msg, ExceptionMsg));
				}

				void OnSendServerMessage(SendMessageServer sendMessageServer)
				{
						/*Create temporary instance for Main Handler on this Event*/
						EventHandler<SendMessageServer> handler = MsgEvent;
						/*If handler registered*/
						if(handler != null)
						{
								handler(this,sendMessageServer);
						}
				}

				public void RegisterEvent()
				{
						// Each call adds the handler again, so calling RegisterEvent twice makes
						// every SendMessage report twice. Each UnRegisterEvent removes one such
						// registration.
						MsgEvent += new EventHandler<SendMessageServer>(HandleSendMessageEvent);
				}

				public void UnRegisterEvent()
				{
						MsgEvent -= new EventHandler<SendMessageServer>(HandleSendMessageEvent);
				}
				void HandleSendMessageEvent(object sender, SendMessageServer e)
				{
						// A fresh BingoServerProfile is created for every report.
						BingoServerProfile bp=new BingoServerProfile();
						bp.ReportClientBug(e.BugType, e.Exception);
				}

			
		}

		public class URLLink
		{
				public event EventHandler<SendMessageServer> MsgEvent;
				public URLLink()
				{
				}
				public void URLLinkSet(string msg)
				{
						OnURLLinkMessageOperation (new SendMessageServer (msg));
				}
				void OnURLLinkMessageOperation(SendMessageServer sendMessageServer)
				{
						/*Create temporary instance for Main Handler on this Event*/
						EventHandler<SendMessageServer> handler = MsgEvent;
						/*If handler registered*/
						if(handler != null)
						{
								handler(this,sendMessageServer);
						}
				}
				public void RegisterEvent()
				{
						MsgEvent += new EventHandler<SendMessageServer>(HandleSendMessageEvent);
				}
				public void UnRegisterEvent()
				{
						MsgEvent -= new EventHandler<SendMessageServer>(HandleSendMessageEvent);
				}
				void HandleSendMessageEvent(object sender, SendMessageServer e)
				{
						MyDebug.Log("Mesage "+e.Message);
						// Keys are matched exactly and case-sensitively. Any other key is only
						// logged.
						switch(e.Message)
						{
						case "FacebookPage":
								Application.OpenURL(GameConstants.FacebookPageLink);
								break;
						case "JoinCommunity":
								Application.OpenURL(GameConstants.JoinCommunityLink);
								break;
						case "PrivacyPolicy":
								Application.OpenURL(GameConstants.PrivacyPolicyLink);
								break;
						case "Terms":
								Application.OpenURL(GameConstants.TermsAndConiditionLink);
								break;
						case "Help&Support":
						// The help flow runs only when AdandSDKManager.manager tests true;
						// otherwise this key does nothing.
						if(AdandSDKManager.manager)
							AdandSDKManager.manager.onClickHelpShiftContactUs();
					
								break;
						case "Slot":
								// Records a "Slot" analytics event with an empty parameter
								// dictionary before opening the link.
								UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Slot",new System.Collections.Generic.Dictionary<string, object>());
								Application.OpenURL(GameConstants.SlotURL);
								
								break;
						
								
						}

				}
		}
}
