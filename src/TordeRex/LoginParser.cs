/*
 * Parses a login response string into the server host, the port, the loginSuccess value kept as
 * text, and the nested user JSON object. While it parses, Defined.parserType is set to
 * LoginParser, and it is reset to NONE only once every field has been read.
 */
using System;
using P31RestKit;
using SimpleJson;
using FenlaDex;
namespace TordeRex
{
	[Serializable]
	public class LoginParser : IDisposable
	{
		public string domain_name;
		public int port_number;
	    public string login_response;
		public JSONObject user_obj;
		private JsonObject js;

		public LoginParser (string jsonstring)
		{
			Defined.parserType = PARSERTYPE.LoginParser;
			JSONObject json = new JSONObject (jsonstring, false);
			json.classnameexception = "LoginParser";
			domain_name = json.GetField("host").str;
			// If the port text is not an integer, int.Parse throws here, and Defined.parserType
			// stays set to LoginParser because the reset below is never reached.
			port_number = int.Parse(json.GetField("port").ToString());
			login_response = json.GetField("loginSuccess").ToString();
			user_obj = json.GetField("user");
			Defined.parserType = PARSERTYPE.NONE;
		}

	
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}


		~LoginParser(){
				Dispose ();
		}



		public JsonObject getJsonObject()
		{
		    return js;
		}

	}
}
