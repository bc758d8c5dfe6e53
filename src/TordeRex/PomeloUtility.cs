using UnityEngine;
using System;
using SimpleJson;
using pomeloUnityClient;
namespace TordeRex
{
	/// <summary>
	/// Pomelo utility for connecting with POMELO Network.
	/// This function can send json data to server and receive JsonObject from server and JsonObject is kept stored and 
	/// now another script or function can use JsonObject for fetching the message
	/// </summary>
	[System.Serializable]
	public class PomeloUtility
	{
		private PomeloClient _client; // pomelo client for connecting with network
		public DataEvent _bingo_handler;
		
		public SERVERPROCESS _process;

		public bool _active;
		private bool _responded;
		
		/// <summary>
		/// Pomelo utility's  constructor.
		/// </summary>
		public PomeloUtility ()
		{
			
		}

		/// <summary>
		/// pomelo's this function connect with gate server. At this point we understand the distribution connectorname and send this name to 
		/// pomelo's request function
		/// </summary>
		/// <param name="domainname">domain name you want to connect.</param>
		/// <param name="portnumber">port number of domainurl.</param>
		/// <param name="args">Argument passing to pomelo client class for sending json object.</param>
		/// <param name="connectorname">Connectorname getting from server for distribution.</param>
		public void PomeloCientConnect(string domainname,int portnumber, EventData<JsonObject> args,string connectorname)
		{
			ServerBase serverbase = new ServerConnector ();
			JsonObject sendMsg = args.getEventData();

			_process = SERVERPROCESS.INITIATE;
		
			// create a new pomelo client instantiate	
			this._client = new PomeloClient(serverbase.getFullUrlbyDomainName(domainname,portnumber));

			_active = true;

			_responded = false;
			
			try
			{
				_bingo_handler = new DataEvent ();

				// initialize pomelo eventcallback
				_client.request(connectorname,sendMsg, JsonObjectProcess);

				Process ();
			}
			catch
			{
				
				MyDebug.Log("Wrong Process");
				
			}
	
		}
		
		
		/// <summary>
		///  This function is to be initialized if we want to send bulk of data to same server.
		/// </summary>
		/// <param name="connectorname">Connectorname appearing in zone server.</param>
		/// <param name="_json">_Json data we are sending to server.</param>
		public void SendAlternateRequest(string connectorname,JsonObject _json)
		{
			_active = true;

			_responded = false;

			_bingo_handler.setMessage(null);

			_process = SERVERPROCESS.INITIATE;

			_client.request(connectorname,_json,JsonObjectProcess);

			Process();
		}
		
		
		/// <summary>
		/// Process the response once the server has answered; until then it only marks the wait (the answer's callback
		/// calls it again).
		/// </summary>
		public void Process()
		{
            if (this._active && this != null) {
				this._process = SERVERPROCESS.WAITING;
				return;
			}

            if (!string.IsNullOrEmpty(_bingo_handler.getMessage().ToString()))
            {
                 _responded = true;
            }
			
			_bingo_handler.ServerEventHandlerNotify(new EventData<JsonObject>(_bingo_handler.getMessage()));
		}

		/// <summary>
		/// Gets the connection status.
		/// </summary>
		/// <returns><c>true</c>, if success, <c>false</c> otherwise.</returns>
		public bool getResonded()
		{
			return _responded;
		}

		/// <summary>
		/// Gets the pomelo client.
		/// </summary>
		/// <returns>The client.</returns>
		public PomeloClient getClient()
		{
			if(_client != null)
				return this._client;

			return null;
		}  

		/// <summary>
		/// Handle the server call back here and process on JsonObject
		/// </summary>
		/// <param name="_json">_json data from server .</param>
		public void JsonObjectProcess(JsonObject _json)
		{
				this._bingo_handler.setMessage(_json);
				this._process = SERVERPROCESS.RESPONDED;
				this._active = false;
				Process();
		}

		/// <summary>
		/// Gets the json object.
		/// </summary>
		/// <returns>The json object.</returns>
	    public JsonObject getJsonObject()
		{
			return this._bingo_handler.getMessage();
		}
		
		/// <summary>
		/// Removes the client.
		/// </summary>
		public void removeClient()
		{ 
			if (this._client != null)
			{
				this._client.disconnect();
				this._client = null;
				this._bingo_handler.setMessage(null);
				this._active = false;
			}
		}
		
		
		//handle the process state
		public enum SERVERPROCESS
		{
			INITIATE , WAITING ,RESPONDED,NONE
		}

	}


}
