/*
 * Reads the coin, ticket and power-up rewards for a jigsaw puzzle from a JSON string, choosing the
 * block by the theme of the named room. The room enum is picked from index: below 15, roomname
 * must name a NORMALROOM value; otherwise it must name a SPECIALROOM value. A name that matches
 * neither makes Enum.Parse throw.
 */
using System;

namespace TordeRex
{

	
[Serializable]
public class JigSawReward:IDisposable {
		
private int ticket;
private int coin;
private int powerup;
private const string _theme = "THEME";
		
		
	public JigSawReward(string jsonstring,int index,string roomname)                                                                                                       
	{
        FenlaDex.BingoThemes nrtheme;
        if (index < 15) {
            NORMALROOM eTheme = (NORMALROOM)Enum.Parse(typeof(NORMALROOM), roomname);
            nrtheme = FenlaDex.Defined.getThemebyRoom(eTheme);
        }
        else
        {
            SPECIALROOM eTheme = (SPECIALROOM)Enum.Parse(typeof(SPECIALROOM), roomname);
            nrtheme = FenlaDex.Defined.getThemebyRoom(eTheme);
        }

		FenlaDex.Defined.parserType=PARSERTYPE.JigSawReward;
		JSONObject rootNode = new JSONObject (jsonstring);
		JSONObject jigsaw=rootNode.GetField("JigSaw");
		// Only the first element of the JigSaw array is read, and within it the field named after
		// the theme's enum text.
		JSONObject jigsaw_theme=jigsaw[0].GetField(nrtheme.ToString());
					
		// Each reward is parsed from the JSON value's text with int.Parse.
		Coins=int.Parse(jigsaw_theme.GetField("Coins").ToString());
		Tickets=int.Parse(jigsaw_theme.GetField("Tickets").ToString());
		Powerups=int.Parse(jigsaw_theme.GetField("PowerUp").ToString());
		
		MyDebug.Log("Puzzle Rewards Coins " +Coins+" , Tickets "+Tickets+" , Powerups "+Powerups);
		FenlaDex.Defined.parserType=PARSERTYPE.NONE;
	}
	
    public int Tickets
    {
        get { return ticket;}
        set {ticket = value;}
    }
	
	public int Coins
    {
        get { return coin;}
        set {coin = value;}
    }
	
	public int Powerups
    {
        get { return powerup;}
        set {powerup = value;}
    }
	
	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
	
	~JigSawReward()
	{
		Dispose();
	}
	
}
}
