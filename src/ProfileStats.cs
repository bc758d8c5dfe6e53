/*
 * Plain data holder for one player's profile: name, picture, XP progress, play counts, currencies,
 * jigsaw data and a friend flag.
 */
using UnityEngine;

public class ProfileStats{
	public string name;
	public Texture2D image;
	public int currentXp;
	public int maxXp;
	public int level;
	public int jigsawCompleted;
	public int bingoMade;
	public int daubsMade;
	public int cardsUsed;
	public int powerUpsUsed;
	public int coins;
	public int tickets;
	public int powerUpsLeft;
	public string jigsawData;
	public bool isFriend = false;

}
