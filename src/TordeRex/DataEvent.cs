using System;
using SimpleJson;
using UnityEngine;

namespace TordeRex
{
    /// <summary>
    /// Data event. this function can use for passing error message.
    /// In LookForGame this class use for notify to Parser class for taking json message to parser
    /// </summary>
    public class DataEvent : BingoEventHandler
	{
		// event handle
		public event EventHandler _handler;
		// Here EventHandler is referred as a Class
				
		private JsonObject message; // json string message 
		
		/// <summary>
		/// Constructor for DataEvent
		/// </summary>
		public DataEvent()
		{
		}
		
		/// <summary>
		/// Sets the message from passes the data
		/// </summary>
		/// <param name="_message">_message.</param>
		public void setMessage(JsonObject _message)
		{
			this.message = _message;
		}
		
		/// <summary>
		/// Gets the message for server for used by another class
		/// 
		/// </summary>
		/// <returns>The message.</returns>
		public JsonObject getMessage()
		{
			return this.message;
		}
		
		/// <summary>
		/// Datas the event handler.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public void DataEventHandler(object sender,EventArgs e)
		{
			if (_handler != null) {
				this._handler (sender, e);
						
			}
		}
		
		public void RemoveEventData()
		{
			this._handler -= new EventHandler(DataEventHandler);	
		}
		
		/// <summary>
		/// Servers the notify.
		/// </summary>
		/// <param name="e">Event data holding the message.</param>
		// trigger event to perform function when res-sdk notify a message
		public void ServerEventHandlerNotify(EventArgs e)
		{
			EventData<JsonObject> data = (EventData<JsonObject>)e;
			JsonObject msg = data.getEventData();
                    setMessage (msg);
					
		}
		
		
	}
}
