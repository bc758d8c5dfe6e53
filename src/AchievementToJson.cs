/*
 * Serialises jigsaw puzzle progress to JSON text. PuzzleJson collects PieceIDJ entries through
 * Add. getJsonString then asks each piece for its own JSONObject and nests the results under
 * "JigSawData", keyed by each piece's index. Each piece keeps its own copy of an int list and a
 * completion flag.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
//This script will be used to maintain the jigsaw puzzle
//---------------------------------------------------
public class AchievementToJson
{
}

/// <summary>
/// this class holds the json data for 
/// puzzle completion
/// </summary>
public class PuzzleJson
{
	public List<PieceIDJ> pieces;
	
	public PuzzleJson ()
	{
		pieces=new List<PieceIDJ>();
	}
	public void Add (PieceIDJ piece)
	{
		pieces.Add(piece);
	}

    /// <summary>
    /// Pieces are written in list order, each keyed by its index as text, so for two pieces with
    /// indexes 3 and 7 the keys are "3" and "7". An empty list still produces a "JigSawData" entry
    /// with nothing in it.
    /// </summary>
    public string getJsonString()
    {
        JSONObject completeObject = new JSONObject();
        JSONObject jigSawdata = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < pieces.Count; i++)
        {
            jigSawdata.AddField(pieces[i].index.ToString(), pieces[i].getJSONObject());
        }
        completeObject.AddField("JigSawData",jigSawdata);

        return completeObject.print(false);

    }

}

/// <summary>
/// this class holds the each room data 
/// </summary>
public class PieceIDJ
{
	public int index;
	public List<int> idList=new List<int>();
	public bool isCompleted;
	
	/// <summary>
	/// Copies datas element by element, so later changes to the caller's list do not reach idList.
	/// A null datas throws at datas.Count.
	/// </summary>
	public PieceIDJ (int _roomid,List<int> datas,bool _iscompleted)
	{
		idList=new List<int>();
		index=_roomid;
		for(int i=0;i<datas.Count;i++)
		{
			idList.Add(datas[i]);
		}
		isCompleted=_iscompleted;
	}


    /// <summary>
    /// Entries in idList are keyed by their position ("0", "1", ...), not by their value. The
    /// completion flag is written under the exact key "isCcompleted", which any reader of this JSON
    /// must match.
    /// </summary>
    public JSONObject getJSONObject()
    {
        JSONObject completeObject = new JSONObject("PieceID",false);
        JSONObject jigSawdata = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < idList.Count; i++)
        {
            jigSawdata.AddField(i.ToString(), idList[i]);
        }
        completeObject.AddField("idList",jigSawdata);
        completeObject.AddField("isCcompleted",isCompleted);

        return completeObject;
    }

}
