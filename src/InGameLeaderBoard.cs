/*
 * Keeps its own list of the players shown on the in-game leaderboard. On request, it starts each
 * player's profile image download and passes that player's texture, name and rank to the
 * leaderboard tab. A player whose isTextureOperate flag is already set is skipped, so repeat calls
 * do not start the same download again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TordeRex;

[Serializable]
public class InGameLeaderBoard :IDisposable
{
	public List<LeaderBoard.LeaderBoardPlayer> _ingameplayerlist;

	public InGameLeaderBoard(LeaderBoard.LeaderBoardPlayer player)
	{
		_ingameplayerlist = new List<LeaderBoard.LeaderBoardPlayer>();
		_ingameplayerlist.Add(player);
	}

	public InGameLeaderBoard(List<LeaderBoard.LeaderBoardPlayer> players)
	{
		_ingameplayerlist = new List<LeaderBoard.LeaderBoardPlayer>();
		for (int i = 0; i < players.Count; i++) {
			_ingameplayerlist.Add(players[i]);
		}
	}

	public void LeaderBoardInspectatorModePlayers()
	{
		for (int i = 0; i<_ingameplayerlist.Count; i++) {

			if (_ingameplayerlist[i].isTextureOperate == false)
			{
				_ingameplayerlist[i].isTextureOperate = true;
				// Unity runs DownLoadImage up to its first yield inside StartCoroutine, and that
				// step always sets profiletexture to the default photo. So the tab receives the
				// default texture here, and a downloaded one is only assigned to profiletexture
				// later.
				TordeRex.GameAPI.instance.StartCoroutine(_ingameplayerlist[i].DownLoadImage());
				DynamicObjs.SetUserInLeaderBoardTab(_ingameplayerlist[i].profiletexture,_ingameplayerlist[i].name,_ingameplayerlist[i].rank);
			}
		}
	}

	public void Dispose()
	{
		GC.SuppressFinalize (this);
	}

	~InGameLeaderBoard(){
		Dispose ();
	}
}
