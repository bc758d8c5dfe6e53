/*
 * Holds the widgets of one jigsaw tile in the room list; PiecesCollected writes "n/9" and reads
 * back the number before the slash, so the label must keep that form.
 */
using UnityEngine;
using System;

[Serializable]
public class Puzzles
{
	public UISprite image;
	
	[SerializeField]
	public UILabel lbl_piecesCollected;
	[SerializeField]
	public UILabel title;

	public GameObject completed;
	public GameObject lockSprite;
	public GameObject collection;
	public UISlider slider;
	
	public string Title {
		get{ return title.text; }
		set { title.text = value.ToString(); }
	}
	
	public int PiecesCollected
	{
		get{ return int.Parse(lbl_piecesCollected.text.Split ('/') [0]); }
		set{ lbl_piecesCollected.text = value + "/9"; }
	}
	

}
