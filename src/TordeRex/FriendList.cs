/*
 * Keeps a list of GiftProfile entries built from JSON arrays, with one entry per distinct
 * userLoginToken. Each loader clears the list, parses the text with JSONObject and adds one
 * profile per array element through AddFriends, which drops later duplicates of a token. Two of
 * the loaders also set the static FenlaDex.Defined.parserType while parsing and put it back to
 * NONE afterwards.
 */
using System;
using System.Collections.Generic;

namespace TordeRex
{

[Serializable]
public class FriendList : IDisposable{
	public List<GiftProfile> _facebook_friends;
	
	public FriendList()
	{
		_facebook_friends = new List<GiftProfile>();
	}
	
	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
	 
	/// <summary>
	/// Differs from GetOneTimeAllFriendJsonList only in the parser type it sets and in passing true
	/// to the GiftProfile constructor.
	/// </summary>
	public void GetOneTimeFriendJsonList(string json)
	{
		FenlaDex.Defined.parserType=PARSERTYPE.FriendList_STRING;
		ClearList();
		JSONObject rootNode = new JSONObject(json);
		MyDebug.Log("GIFT JSON FRIENDS "+ json.ToString());
		for(int i=0; i < rootNode.Count; i++)
		{
			JSONObject propery = rootNode[i];
			AddFriends(new GiftProfile(propery,true));
			
		}
		MyDebug.Log("Friend List count "+_facebook_friends.Count);
		FenlaDex.Defined.parserType=PARSERTYPE.NONE;
       }
	
	public void GetOneTimeAllFriendJsonList(string json)
	{
		FenlaDex.Defined.parserType=PARSERTYPE.FriendList_JSON;
		ClearList();
		JSONObject rootNode = new JSONObject(json);
		MyDebug.Log("GIFT JSON FRIENDS "+ json.ToString());
		for(int i=0; i < rootNode.Count; i++)
		{
			JSONObject propery = rootNode[i];
			AddFriends(new GiftProfile(propery));
			
		}
		MyDebug.Log("Friend List count "+_facebook_friends.Count);
		FenlaDex.Defined.parserType=PARSERTYPE.NONE;
	}
	
    /// <summary>
    /// Unlike the two loaders above, this one and getReceivedGiftList leave parserType unchanged
    /// and pass false to GiftProfile.
    /// </summary>
    public void getAskWhomList(string json)
    {
        ClearList();
        JSONObject rootNode = new JSONObject(json);
        for (int i = 0; i < rootNode.Count; i++)
        {
            JSONObject propery = rootNode[i];
            AddFriends(new GiftProfile(propery,false));

        }
        MyDebug.Log("___________getAskWhomList()_______Friend List count " + _facebook_friends.Count);
	}

    public void getReceivedGiftList(string json)
    {
        ClearList();
        JSONObject rootNode = new JSONObject(json);
        for (int i = 0; i < rootNode.Count; i++)
        {
            JSONObject propery = rootNode[i];
            AddFriends(new GiftProfile(propery, false));

        }
        MyDebug.Log("Friend List count " + _facebook_friends.Count);
	}  
	 
	/// <summary>
	/// Returns the first profile whose token matches, or null.
	/// </summary>
	public GiftProfile getFriendProfilebyToken(string tokenid)
	{
		for(int i=0;i<_facebook_friends.Count;i++)
		{
			if(_facebook_friends[i].userLoginToken==tokenid)
			{
				return _facebook_friends[i];
				
			}	
		}
		return null;
	}
	
	 
	public void RemoveFriendRequest(string usertoken)
	{
		for(int i=0;i<_facebook_friends.Count;i++)
		{
			if(_facebook_friends[i].userLoginToken==usertoken)
			{ 
				_facebook_friends.Remove(_facebook_friends[i]);
			}	
		}
	}
	
	 
	/// <summary>
	/// Duplicates are found by userLoginToken alone, so when two elements share a token the first
	/// one parsed is kept.
	/// </summary>
	public void AddFriends(GiftProfile pf)
	{
		if(IsAvailable(pf)==false)
		{
			_facebook_friends.Add(pf);
		}
	}
	 
	public bool IsAvailable(GiftProfile new_profile)
	{
		for(int i=0;i<_facebook_friends.Count;i++)
		{
			GiftProfile pf=_facebook_friends[i];
			if(pf.userLoginToken ==new_profile.userLoginToken)
			{
				return true;
			}
		}
		return false;
	}
	 
	public void ClearList()
	{ 
		_facebook_friends.Clear();
	}
	
	~FriendList()
	{
		Dispose();
	}
	
	/// <summary>
	/// Gives true for an empty list, and false as soon as any profile has not had its texture
	/// applied.
	/// </summary>
	public bool isAllTextureApplied()
	{
		if(_facebook_friends.Count >0 )
		for(int i=0;i < _facebook_friends.Count;i++)
		{
			if(_facebook_friends[i].isTextureApplied==false)
			{
				return false;
			}
		}	 
		 
		return true;
	}
}
}
