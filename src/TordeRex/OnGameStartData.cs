/*
 * Builds game-start data either from a full message string, whose fields sit under "body", or from
 * a body JSONObject that was already extracted. Both constructors turn the deck array into
 * integers in tokens and read the counts of players, players to add, bingos left and cards, plus
 * the end timer. Only the string constructor also replaces the shared Defined.GLOBALDECK with the
 * same deck. Each constructor marks Defined.parserType with its own variant while parsing and sets
 * it back to NONE at the end.
 */
using System;
using P31RestKit;
using SimpleJson;
using FenlaDex;

namespace TordeRex
{
	[Serializable]
	public class OnGameStartData : IDisposable
	{
		public System.Collections.Generic.List<int> tokens;
		public int players;
		public int playersToAdd;
		public int totalBingosLeft;
		public int totalCards;
		public int gameEndsIn;

		public OnGameStartData(string jsonstring)
		{
			Defined.parserType= PARSERTYPE.OnGameStartData_STRING;
			tokens = new System.Collections.Generic.List<int>();
			JSONObject js = new JSONObject (jsonstring,false);
			JSONObject body = js.GetField("body");

			JSONObject tokens_json =body.GetField("deck");
			MyDebug.Log("ON GAME STARETED ADDDDDDDDDD   GLOBAL TOKENNNNNNNNNNNNNNNNNNNN ");
			// GLOBALDECK gets a new list instead of being cleared, so code still holding the old
			// list keeps the previous deck.
			Defined.GLOBALDECK = new System.Collections.Generic.List<int>();
			for (int i = 0; i<tokens_json.Count; i++) {
				// Each deck entry is parsed from its JSON text. For example, a deck of [12, 5, 40]
				// gives tokens {12, 5, 40}. A non-integer entry throws and leaves parserType set.
				int _value = int.Parse(tokens_json[i].ToString());
				tokens.Add(_value);
				Defined.GLOBALDECK.Add(_value);
			}
			players = int.Parse(body.GetField("players").ToString());
			playersToAdd = int.Parse(body.GetField("playersToAdd").ToString());
			totalBingosLeft = int.Parse(body.GetField("totalBingosLeft").ToString());
			totalCards = Defined.ToNullableInt32(body.GetField("totalCards").ToString());
			gameEndsIn = Defined.ToNullableInt32(body.GetField("gameEndsIn").ToString());
			Defined.parserType = PARSERTYPE.NONE;
		}

		/// <summary>
		/// Expects the body object itself, with "deck" and the counts at its top level. This
		/// constructor does not touch Defined.GLOBALDECK.
		/// </summary>
		public OnGameStartData(JSONObject _js)
		{
			Defined.parserType = PARSERTYPE.OnGameStartData_JSON;
			tokens = new System.Collections.Generic.List<int>();
			
			JSONObject tokens_json =_js.GetField("deck");
			for (int i = 0; i<tokens_json.Count; i++) {
				tokens.Add(int.Parse(tokens_json[i].ToString()));
			}
			players = int.Parse(_js.GetField("players").ToString());
			playersToAdd = int.Parse(_js.GetField("playersToAdd").ToString());
			totalBingosLeft = int.Parse(_js.GetField("totalBingosLeft").ToString());
			totalCards = Defined.ToNullableInt32(_js.GetField("totalCards").ToString());
			gameEndsIn = Defined.ToNullableInt32(_js.GetField("gameEndsIn").ToString());
			Defined.parserType = PARSERTYPE.NONE;
		}

		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~OnGameStartData(){
			Dispose ();
		}

	}
}
