/*
 * Wraps the widgets of one jigsaw's shop detail view so callers read and write its state through
 * labels and lists. Piece costs live as text in cost labels and are parsed back to ints on read,
 * and the collected count is shown as "n/9" and read back from the part before the slash. Every
 * list is indexed by zero-based piece number, so each needs an entry for any piece index a caller
 * passes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class Pieces 
{
	public GameObject completedPreview;
	public UISlider slider;
	[SerializeField]
	private UILabel title;
	[SerializeField]
	private UILabel lbl_piecesCollected;
	[SerializeField]
	public List<UITexture> texList = new List<UITexture>();
	[SerializeField]
	public List<UITexture> previewTexList = new List<UITexture>();
	[SerializeField]
	private List<UILabel> costLabels = new List<UILabel>();
	[SerializeField]
	private List<GameObject> buyPieces = new List<GameObject>();
	[SerializeField]
	private List<GameObject> buyBars = new List<GameObject>();
	[SerializeField]
	private List<GameObject> ticks = new List<GameObject>();
	[SerializeField]
	public List<GameObject> completedPieces = new List<GameObject>();

	public string Title
	{
		get{ return title.text; }
		set { title.text = value.ToString(); }
	}

	/// <summary>
	/// Reading parses every cost label, so non-numeric label text throws; writing fills labels in
	/// order and needs no more values than there are labels.
	/// </summary>
	public List<int> CostList
	{
		get {
			List<int> ints = new List<int>();
			foreach(UILabel lbl in costLabels)
			{
				ints.Add (int.Parse(lbl.text));
			}
			return ints; 
		}
		set { 
			int cnt = 0;
			foreach(int pieceprice in value){
				costLabels[cnt].text = pieceprice.ToString();
				cnt++;
			}
		}
	}

	public List<GameObject> BuyPieces
	{
		get { return buyPieces; }
	}

	public List<GameObject> BuyBars {
		get{return buyBars;}
	}

	public List<GameObject> Ticks
	{
		get{return ticks;}
	}

	public string CurrentTexture
	{
		get{
			string curTexName = texList[0].mainTexture.ToString();
			return curTexName.Substring (0, curTexName.Length - 24);
		}
	}

	public int PiecesCollected
	{
		get{ return int.Parse(lbl_piecesCollected.text.Split('/')[0]); }
		set{ lbl_piecesCollected.text = value+"/9"; }
	}
	
	public void SetPieceCost(int pieceNum, int cost)
	{
		costLabels[pieceNum].text = cost.ToString();
	}

	public int GetPieceCost(int pieceNum)
	{
		return int.Parse(costLabels[pieceNum].text);
	}

	public void ShowBuy(int pieceNum, bool value)
	{
		BuyPieces[pieceNum].SetActive(value);
	}


}
