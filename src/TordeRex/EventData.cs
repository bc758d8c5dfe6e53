using System;
using UnityEngine;
namespace TordeRex
{
	public class EventData<T>: EventArgs 
	{
		// handle the data generic data type
		private T _eventdata;

		/// <summary>
		/// Initializes a new instance of the <see cref="EventData{T}"/> class.
		/// </summary>
		public EventData(T value)
		{
			_eventdata = value;
		}

		/// <summary>
		/// Gets the event data.
		/// </summary>
		/// <returns>The event data.</returns>
		public T getEventData()
		{
			return _eventdata;
		}


	}

	public class EventData<T,U> : EventData<T>
	{
		
		private U _secondary_data;

		public EventData(T t,U u):base(t)
		{
			_secondary_data = u;
		}

		public U getEventDataTwo()
		{
			return _secondary_data;
		}
	}
}
